using System;
using Engine;
using Game;

namespace EconomyAPI
{
	public class Home : FlatBlock
	{
		/// <summary>
		/// Block index of the Home item; HouseBlockBehavior handles this index.
		/// </summary>
		public const int Index = 940;

		public Home()
		{
			
		}
	}
}
