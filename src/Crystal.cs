/*
 * Declares four DiamondModel subclasses that differ only in their Index constant and the number
 * each passes to the base constructor; none adds behavior of its own.
 */
using System;
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;


namespace EconomyAPI
{
    public class BlueCrystalChunk : DiamondModel
    {
        /// <summary>
        /// new hides the inherited Index, so code reading Index through DiamondModel itself still
        /// gets the base value.
        /// </summary>
        public new const int Index = 999;

        public BlueCrystalChunk() : base(37) { }
    }
    public class CyanCrystalChunk : DiamondModel
    {
        public new const int Index = 998;

        public CyanCrystalChunk() : base(38) { }
    }
    public class YellowGreenCrystalChunk : DiamondModel
    {
        public new const int Index = 997;

        public YellowGreenCrystalChunk() : base(39) { }
    }
    public class RedCrystalChunk : DiamondModel
    {
        public new const int Index = 996;

        public RedCrystalChunk() : base(40) { }
    }
}
