/*
 * Shovel block with index 984, built by passing 63 and 222 to the ShovelBlock constructor.
 */
using System;
using System.Runtime.CompilerServices;
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;

namespace EconomyAPI
{
	public class RedCrystalShovel : ShovelBlock
	{
		public const int Index = 984;

		public RedCrystalShovel() : base(63, 222)
		{
		}
	}
}
