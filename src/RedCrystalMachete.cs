/*
 * Machete block with index 992, built by passing 63 and 222 to the MacheteBlock constructor.
 */
using System;
using System.Runtime.CompilerServices;
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;

namespace EconomyAPI
{
	public class RedCrystalMachete : MacheteBlock
	{
		public const int Index = 992;

		public RedCrystalMachete() : base(63, 222)
		{
		}
	}
}
