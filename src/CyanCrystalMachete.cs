/*
 * Machete block with index 994, built by passing 63 and 220 to the MacheteBlock constructor.
 */
using System;
using System.Runtime.CompilerServices;
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;

namespace EconomyAPI
{
	public class CyanCrystalMachete : MacheteBlock
	{
		public const int Index = 994;

		public CyanCrystalMachete() : base(63, 220)
		{
		}
	}
}
