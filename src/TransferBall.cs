/*
 * Declares a SnowballModel subtype differing only in Index and base constructor argument.
 */
using System;
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;


namespace EconomyAPI
{
    public class TransferBall : SnowballModel
    {
        public new const int Index = 1000;

        public TransferBall() : base(154) { }
    }
}
