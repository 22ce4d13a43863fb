/*
 * Axe block with index 980, built by passing 63 and 222 to the AxeBlock constructor.
 */
using System;
using System.Runtime.CompilerServices;
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;

namespace EconomyAPI
{
	public class RedCrystalAxe : AxeBlock
	{
		public const int Index = 980;

		public RedCrystalAxe() : base(63, 222)
		{
		}
	}
}
