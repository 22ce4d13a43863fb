/*
 * Makes a creature dig toward the player. On a throttled update it refills a capped dig budget.
 * When the player is close, it searches the cells around the creature for a listed block and
 * destroys that block if the budget covers its dig resilience. Load must run first, because it
 * caches the creature, terrain and player components that Update reads.
 */
using System;
using Game;
using GameEntitySystem;
using TemplatesDatabase;
using Engine;

namespace EconomyAPI
{
	public class ComponentBreakBlock : ComponentBehavior, IUpdateable
	{
		public int UpdateOrder
		{
			get
			{
				return 0;
			}
		}

		public override float ImportanceLevel
		{
			get
			{
				return 0f;
			}
		}

		protected override void Load(ValuesDictionary valuesDictionary, IdToEntityMap idToEntityMap)
		{
			base.Load(valuesDictionary, idToEntityMap);
			this.componentCreature = base.Entity.FindComponent<ComponentCreature>(true);
			this.subsystemTerrain = base.Project.FindSubsystem<SubsystemTerrain>(true);
			// Update returns early while this player reference is null.
			this.componentPlayer=base.Project.FindSubsystem<SubsystemPlayer>(true).ComponentPlayer;
		}

		public void Update(float dt)
		{
			// Throttles work to one pass in every 11 updates, as the counter runs from 0 to 10.
			if (this.updateCounter < 10)
			{
				this.updateCounter++;
			}
			else
			{
				this.updateCounter = 0;
				if (this.componentPlayer == null)
				{
					return;
				}
				// A budget point is added every 22 passes (the counter goes 0 to 21, then resets),
				// which is about every 242 updates, up to a cap of 50.
				if (this.refillCounter <= 20)
				{
					this.refillCounter++;
				}
				else
				{
					this.refillCounter = 0;
					if (this.digBudget < 50)
					{
						this.digBudget++;
					}
				}
				if (this.digBudget < 1)
				{
					return;
				}
				Vector3 creaturePosition = this.componentCreature.ComponentBody.Position;
				Vector3 playerPosition = this.componentPlayer.ComponentBody.Position;
				// The player must be within 3 blocks on X and Z, and between 5 below and 3 above
				// on Y, with every bound exclusive.
				if (creaturePosition.X + 3f > playerPosition.X && creaturePosition.X - 3f < playerPosition.X && creaturePosition.Y + 3f > playerPosition.Y && creaturePosition.Y - 5f < playerPosition.Y && creaturePosition.Z + 3f > playerPosition.Z && creaturePosition.Z - 3f < playerPosition.Z)
				{
					sbyte startY;
					sbyte endY;
					// With the player above, layers 2 then 1 are scanned; otherwise layers 0, -1
					// and -2 are scanned, each over a 3x3 column around the creature.
					if (creaturePosition.Y < playerPosition.Y)
					{
						startY = 2;
						endY = 1;
					}
					else
					{
						startY = 0;
						endY = -2;
					}
					for (sbyte i = startY; i >= endY; i -= 1)
					{
						for (sbyte dx = -1; dx <= 1; dx += 1)
						{
							for (sbyte dz = -1; dz <= 1; dz += 1)
							{
								int cellContents = this.subsystemTerrain.TerrainData.GetCellContents((int)MathF.Floor(creaturePosition.X) + dx, (int)creaturePosition.Y + i, (int)MathF.Floor(creaturePosition.Z) + dz);
								// Only the listed contents reach the dig check; other cells are
								// skipped.
								switch (cellContents)
								{
								case 2:
								case 3:
								case 4:
								case 6:
								case 7:
								case 8:
								case 9:
								case 10:
								case 11:
								case 15:
								case 28:
								case 44:
								case 48:
								case 49:
								case 50:
								case 51:
								case 53:
								case 54:
								case 56:
								case 58:
								case 59:
								case 66:
								case 69:
								case 72:
								case 76:
								case 83:
								case 84:
								case 86:
								case 94:
								case 96:
								case 99:
								case 127:
								case 163:
								case 164:
								case 166:
								case 168:
								case 202:
								case 209:
								case 216:
								case 217:
									break;
								default:
									continue;
								}
								int resilience = (int)BlocksManager.Blocks[cellContents].DigResilience;
								// Example: budget 5 and resilience 3 digs the cell and leaves 2;
								// resilience 6 leaves both the cell and the budget unchanged.
								if (resilience <= this.digBudget)
								{
									this.digBudget -= resilience;
									this.subsystemTerrain.DestroyCell(1, (int)MathF.Floor(creaturePosition.X) + dx, (int)creaturePosition.Y + i, (int)MathF.Floor(creaturePosition.Z) + dz, 0, true, false);
								}
								// The first listed cell ends the pass whether it was dug or not,
								// so at most one cell is destroyed per pass.
								return;
							}
						}
					}
				}
			}
		}

		private ComponentCreature componentCreature;

		private SubsystemTerrain subsystemTerrain;

		private ComponentPlayer componentPlayer;

		private byte refillCounter;

		private int digBudget;

		private StateMachine stateMachine = new StateMachine();

		private byte updateCounter;
	}
}
