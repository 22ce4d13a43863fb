/*
 * Machete block with index 995, built by passing 63 and 219 to the MacheteBlock constructor.
 */
using System;
using System.Runtime.CompilerServices;
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;

namespace EconomyAPI
{
	public class BlueCrystalMachete : MacheteBlock
	{
		public const int Index = 995;

		public BlueCrystalMachete() : base(63, 219)
		{
		}
	}
}
