/*
 * Places a prebuilt house when the Home item is used. It finds the aimed terrain point and picks
 * one of two text assets at random. Each line of the asset either sets a terrain cell or drops a
 * pickable at an offset from that point. One Home item is then removed from the active slot.
 */
using System;
using System.Runtime.CompilerServices;
using Engine;
using Engine.Input;
using Game;
using GameEntitySystem;
using TemplatesDatabase;

namespace EconomyAPI
{
	public class HouseBlockBehavior : SubsystemBlockBehavior
	{
		/// <summary>
		/// Ties this behavior to the Home block index.
		/// </summary>
		public override int[] HandledBlocks
		{
			get
			{
				return new int[] { Home.Index };
			}
		}
		
		Game.Random random=new Game.Random();

		public override bool OnUse(Vector3 start, Vector3 direction, ComponentMiner componentMiner)
		{
			if (TerrainData.ExtractContents(componentMiner.ActiveBlockValue) == Home.Index)
			{
				TerrainRaycastResult? terrainRaycastResult = componentMiner.PickTerrainForDigging(start, direction);
				if (terrainRaycastResult != null)
				{
					// The hit point is the ray start plus the unit ray direction times the hit
					// distance.
					Vector3 target = terrainRaycastResult.Value.RaycastStart + Vector3.Normalize(terrainRaycastResult.Value.RaycastEnd - terrainRaycastResult.Value.RaycastStart) * terrainRaycastResult.Value.Distance;
					// A draw below 0.5 uses house1, otherwise house2; both branches parse lines
					// the same way.
					if(random.UniformFloat(1f,0f)<0.5f)
					{
						string houseData = ContentManager.Get<string>("Home/house1");
						// Lines are split on carriage returns only; a line feed left at the start
						// of a line is accepted by int.Parse as leading white space.
						foreach (string line in houseData.Split(new char[] {'\r'}, StringSplitOptions.RemoveEmptyEntries))
						{
							// Each line needs at least seven fields: X, Y and Z offsets, three
							// values for MakeBlockValue, then either the word block or an item
							// count.
							string[] fields = line.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
							if (fields[6]=="block")
							{
								// Block rows are placed one cell lower than their Y offset;
								// pickable rows are not.
								this.SubsystemTerrain.ChangeCell((int)MathF.Floor(target.X) + int.Parse(fields[0]), (int)target.Y + int.Parse(fields[1])-1, (int)MathF.Floor(target.Z) + int.Parse(fields[2]), TerrainData.MakeBlockValue(int.Parse(fields[3]), int.Parse(fields[4]), int.Parse(fields[5])), true);
							}
							else
							{
								// Any field 6 other than block must parse as an integer, which
								// becomes the pickable count.
								SubsystemPickables subsystemPickables = GameManager.Project.FindSubsystem<SubsystemPickables>(true);
								Vector3 position = new Vector3((int)MathF.Floor(target.X) + int.Parse(fields[0]), (int)target.Y + int.Parse(fields[1]), (int)MathF.Floor(target.Z) + int.Parse(fields[2]));
								subsystemPickables.AddPickable(TerrainData.MakeBlockValue(int.Parse(fields[3]), int.Parse(fields[4]), int.Parse(fields[5])), int.Parse(fields[6]), position, Vector3.Zero, null);
							}
						}
					}
					else
					{
						string houseData = ContentManager.Get<string>("Home/house2");
						foreach (string line in houseData.Split(new char[] {'\r'}, StringSplitOptions.RemoveEmptyEntries))
						{
							string[] fields = line.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
							if (fields[6]=="block")
							{
								this.SubsystemTerrain.ChangeCell((int)MathF.Floor(target.X) + int.Parse(fields[0]), (int)target.Y + int.Parse(fields[1])-1, (int)MathF.Floor(target.Z) + int.Parse(fields[2]), TerrainData.MakeBlockValue(int.Parse(fields[3]), int.Parse(fields[4]), int.Parse(fields[5])), true);
							}
							else
							{
								SubsystemPickables subsystemPickables = GameManager.Project.FindSubsystem<SubsystemPickables>(true);
								Vector3 position = new Vector3((int)MathF.Floor(target.X) + int.Parse(fields[0]), (int)target.Y + int.Parse(fields[1]), (int)MathF.Floor(target.Z) + int.Parse(fields[2]));
								subsystemPickables.AddPickable(TerrainData.MakeBlockValue(int.Parse(fields[3]), int.Parse(fields[4]), int.Parse(fields[5])), int.Parse(fields[6]), position, Vector3.Zero, null);
							}
						}
					}
					// This is reached only after a terrain hit, so a miss keeps the item and
					// returns false.
					componentMiner.RemoveActiveTool(1);
					return true;
				}
			}
			return false;
		}

		protected override void Load(ValuesDictionary valuesDictionary)
		{
			base.Load(valuesDictionary);
			this.m_subsystemAudio = base.Project.FindSubsystem<SubsystemAudio>(true);
			this.m_subsystemBodies = base.Project.FindSubsystem<SubsystemBodies>(true);
			this.m_subsystemGui = base.Project.FindSubsystem<SubsystemGui>(true);
		}

		private SubsystemAudio m_subsystemAudio;

		private SubsystemBodies m_subsystemBodies;

		private SubsystemGui m_subsystemGui;
	}
}
