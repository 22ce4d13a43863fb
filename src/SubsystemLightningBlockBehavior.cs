/*
 * Block behavior that calls down a lightning strike at a projectile's position when the projectile
 * hits.
 */
using Engine;
using Game;
using System;
using TemplatesDatabase;

namespace EconomyAPI
{
	public class SubsystemLightningBlockBehavior : SubsystemBlockBehavior
	{
		/// <summary>
		/// Returns an empty array, so this property names no block indices.
		/// </summary>
		public override int[] HandledBlocks
		{
			get
			{
				return new int[]{ };
			}
		}

		/// <summary>
		/// Uses m_subsystemSky, which Load sets, and strikes at the projectile's own position
		/// rather than the hit face; it returns true in every case.
		/// </summary>
		public override bool OnHitAsProjectile(CellFace? cellFace, ComponentBody componentBody, WorldItem worldItem)
		{
			m_subsystemSky.MakeLightningStrike(worldItem.Position);
			return true;
		}

		private SubsystemGameInfo m_subsystemGameInfo;
		private Game.Random m_random = new Game.Random();
		private SubsystemEntityFactory m_subsystemEntityFactory;
		private Game.SubsystemSky m_subsystemSky;
		private Game.SubsystemGui m_subsystemGui;
		private Game.SubsystemPlayer m_subsystemPlayer;

		/// <summary>
		/// Caches several subsystems, but only the sky subsystem is used in this class.
		/// </summary>
		protected override void Load(ValuesDictionary valuesDictionary)
		{
			base.Load(valuesDictionary);
			this.m_subsystemGameInfo = base.Project.FindSubsystem<SubsystemGameInfo>(true);
			this.m_subsystemPlayer = base.Project.FindSubsystem<SubsystemPlayer>(true);
			this.m_subsystemEntityFactory = base.Project.FindSubsystem<SubsystemEntityFactory>(true);
			this.m_subsystemSky = base.Project.FindSubsystem<Game.SubsystemSky>(true);
			this.m_subsystemGui = base.Project.FindSubsystem<Game.SubsystemGui>(true);
		}
	}
}
