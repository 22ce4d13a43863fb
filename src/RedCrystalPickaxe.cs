/*
 * Pickaxe block with index 988, built by passing 63 and 222 to the PickaxeBlock constructor.
 */
using System;
using System.Runtime.CompilerServices;
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;

namespace EconomyAPI
{
	public class RedCrystalPickaxe : PickaxeBlock
	{
		public const int Index = 988;

		public RedCrystalPickaxe() : base(63, 222)
		{
		}
	}
}
