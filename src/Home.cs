using System;
using Engine;
using Game;

namespace EconomyAPI
{
	public class Home : FlatBlock
	{
		/// <summary>
		/// HouseBlockBehavior handles this same index, 940; change both together.
		/// </summary>
		public const int Index = 940;

		public Home()
		{
			
		}
	}
}
