/*
 * Shows the player's level, experience and unspent attribute points, and lets the player spend
 * points on ten stats through buttons. The constructor loads the layout from the
 * EconomyWidget/LevelWidget asset and binds its named children. Each Update then recomputes which
 * buttons are enabled, applies any clicks and relabels the buttons. All values are read from and
 * written to the world's WorldInfo, so the widget keeps no stat state of its own.
 */
using System;
using System.Xml.Linq;
using Engine;
using Game;
using GameEntitySystem;
using TemplatesDatabase;

namespace EconomyAPI
{
	public class LevelWidget : CanvasWidget
	{
		/// <summary>
		/// WorldInfo of the current world; every stat shown and changed here lives on it.
		/// </summary>
		private WorldInfo worldinfo;

		private ComponentPlayer componentPlayer;

		/// <summary>
		/// Label for the level, experience and attribute summary.
		/// </summary>
		private LabelWidget Level;

		/// <summary>
		/// One button per stat; each one shows and raises the WorldInfo field of the same name.
		/// </summary>
		private ButtonWidget SpeedLevel;
		private ButtonWidget JumpLevel;
		private ButtonWidget ResilienceLevel;
		private ButtonWidget RecoverLevel;
		private ButtonWidget DodgeLevel;
		private ButtonWidget MakeMoneyLevel;
		private ButtonWidget AttackLevel;
		private ButtonWidget CritLevel;
		private ButtonWidget StrikeBackLevel;
		private ButtonWidget BeatBackLevel;

		public LevelWidget(ComponentPlayer componentPlayer)
		{
			this.componentPlayer = componentPlayer;
			// Taken once here, so Update keeps using this same WorldInfo object.
			this.worldinfo = componentPlayer.Project.FindSubsystem<Game.SubsystemGameInfo>(true).WorldInfo;
			XElement node = Game.ContentManager.Get<XElement>("EconomyWidget/LevelWidget");
			WidgetsManager.LoadWidgetContents(this, this, node);

			// Names passed to Find must match widget names in the layout asset.
			this.Level = base.Children.Find<LabelWidget>("Level", true);

			this.SpeedLevel = base.Children.Find<ButtonWidget>("SpeedLevel", true);
			this.JumpLevel = base.Children.Find<ButtonWidget>("JumpLevel", true);
			this.ResilienceLevel = base.Children.Find<ButtonWidget>("ResilienceLevel", true);
			this.RecoverLevel = base.Children.Find<ButtonWidget>("RecoverLevel", true);
			this.DodgeLevel = base.Children.Find<ButtonWidget>("DodgeLevel", true);
			this.MakeMoneyLevel = base.Children.Find<ButtonWidget>("MakeMoneyLevel", true);
			this.AttackLevel = base.Children.Find<ButtonWidget>("AttackLevel", true);
			this.CritLevel = base.Children.Find<ButtonWidget>("CritLevel", true);
			this.StrikeBackLevel = base.Children.Find<ButtonWidget>("StrikeBackLevel", true);
			this.BeatBackLevel = base.Children.Find<ButtonWidget>("BeatBackLevel", true);
		}

		public override void Update()
		{
			// Experience needed is Level squared times 40; for example, level 3 shows a target of
			// 360.
			this.Level.Text = string.Format("Lv.{0} , Exp: {1}/{2} , Attribute:{3}", new object[]
			{
				this.worldinfo.Level,
				this.worldinfo.Exp,
				this.worldinfo.Level*40*this.worldinfo.Level,
				this.worldinfo.Attribute
			});

			// A stat can rise only while it is below 10, the level exceeds eight times the stat's
			// current value, and at least one point is unspent. Example: stat 2 needs level 17 or
			// more; stat 9 needs level 73.
			this.SpeedLevel.IsEnabled = (this.worldinfo.SpeedLevel < 10 && this.worldinfo.Level > this.worldinfo.SpeedLevel * 8 &&
			                             this.worldinfo.Attribute > 0);
			this.JumpLevel.IsEnabled = (this.worldinfo.JumpLevel < 10 && this.worldinfo.Level > this.worldinfo.JumpLevel * 8 &&
			                             this.worldinfo.Attribute > 0);
			this.ResilienceLevel.IsEnabled = (this.worldinfo.ResilienceLevel < 10 && this.worldinfo.Level > this.worldinfo.ResilienceLevel * 8 &&
                                        this.worldinfo.Attribute > 0);
			this.RecoverLevel.IsEnabled = (this.worldinfo.RecoverLevel < 10 && this.worldinfo.Level > this.worldinfo.RecoverLevel * 8 &&
			                             this.worldinfo.Attribute > 0);
			this.DodgeLevel.IsEnabled = (this.worldinfo.DodgeLevel < 10 && this.worldinfo.Level > this.worldinfo.DodgeLevel * 8 &&
			                            this.worldinfo.Attribute > 0);
			this.MakeMoneyLevel.IsEnabled = (this.worldinfo.MakeMoneyLevel < 10 && this.worldinfo.Level > this.worldinfo.MakeMoneyLevel * 8 &&
			                             this.worldinfo.Attribute > 0);
			this.AttackLevel.IsEnabled = (this.worldinfo.AttackLevel < 10 && this.worldinfo.Level > this.worldinfo.AttackLevel * 8 &&
			                            this.worldinfo.Attribute > 0);
			this.CritLevel.IsEnabled = (this.worldinfo.CritLevel < 10 && this.worldinfo.Level > this.worldinfo.CritLevel * 8 &&
			                              this.worldinfo.Attribute > 0);
			this.StrikeBackLevel.IsEnabled = (this.worldinfo.StrikeBackLevel < 10 && this.worldinfo.Level > this.worldinfo.StrikeBackLevel * 8 &&
			                            this.worldinfo.Attribute > 0);
			this.BeatBackLevel.IsEnabled = (this.worldinfo.BeatBackLevel < 10 && this.worldinfo.Level > this.worldinfo.BeatBackLevel * 8 &&
			                              this.worldinfo.Attribute > 0);

			// Each click raises the stat by one and spends one attribute point; these checks run
			// after the enabled flags are set in the same call.
			if (this.SpeedLevel.IsClicked)
			{
				this.worldinfo.SpeedLevel++;
				this.worldinfo.Attribute-=1;
			}
			if (this.JumpLevel.IsClicked)
			{
				this.worldinfo.JumpLevel++;
				this.worldinfo.Attribute-=1;
			}
			if (this.ResilienceLevel.IsClicked)
			{
				this.worldinfo.ResilienceLevel++;
				this.worldinfo.Attribute-=1;
			}
			if (this.RecoverLevel.IsClicked)
			{
				this.worldinfo.RecoverLevel++;
				this.worldinfo.Attribute-=1;
			}
			if (this.DodgeLevel.IsClicked)
			{
				this.worldinfo.DodgeLevel++;
				this.worldinfo.Attribute-=1;
			}
			if (this.MakeMoneyLevel.IsClicked)
			{
				this.worldinfo.MakeMoneyLevel++;
				this.worldinfo.Attribute-=1;
			}
			if (this.AttackLevel.IsClicked)
			{
				this.worldinfo.AttackLevel++;
				this.worldinfo.Attribute-=1;
			}
			if (this.CritLevel.IsClicked)
			{
				this.worldinfo.CritLevel++;
				this.worldinfo.Attribute-=1;
			}
			if (this.StrikeBackLevel.IsClicked)
			{
				this.worldinfo.StrikeBackLevel++;
				this.worldinfo.Attribute-=1;
			}
			if (this.BeatBackLevel.IsClicked)
			{
				this.worldinfo.BeatBackLevel++;
				this.worldinfo.Attribute-=1;
			}

			// Labels are rebuilt after clicks are applied, so they show the new values in the same
			// frame.
			this.SpeedLevel.Text = string.Format("Speed_Lv{0}", this.worldinfo.SpeedLevel);
			this.JumpLevel.Text = string.Format("Jump_Lv{0}", this.worldinfo.JumpLevel);
			this.ResilienceLevel.Text = string.Format("Resilience_Lv{0}", this.worldinfo.ResilienceLevel);
			this.RecoverLevel.Text = string.Format("Recover_Lv{0}", this.worldinfo.RecoverLevel);
			this.DodgeLevel.Text = string.Format("Dodge_Lv{0}", this.worldinfo.DodgeLevel);
			this.MakeMoneyLevel.Text = string.Format("MakeMoney_Lv{0}", this.worldinfo.MakeMoneyLevel);
			this.AttackLevel.Text = string.Format("Attack_Lv{0}", this.worldinfo.AttackLevel);
			this.CritLevel.Text = string.Format("Crit_Lv{0}", this.worldinfo.CritLevel);
			this.StrikeBackLevel.Text = string.Format("StrikeBack_Lv{0}", this.worldinfo.StrikeBackLevel);
			this.BeatBackLevel.Text = string.Format("BeatBack_Lv{0}", this.worldinfo.BeatBackLevel);
		}
	}
}
