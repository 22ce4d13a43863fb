/*
 * Declares a SnowballModel subtype with its own Index, base constructor argument and Behaviors
 * value.
 */
using System;
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;


namespace EconomyAPI
{
    public class LightningBall : SnowballModel
    {
        public new const int Index = 975;

        public LightningBall() : base(139) { }

        /// <summary>
        /// Replaces whatever Behaviors SnowballModel returns with this one name.
        /// </summary>
        public override string Behaviors { get { return "SubsystemLightningBlockBehavior"; } }
    }
}
