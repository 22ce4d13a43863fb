// Stand-in for the host game's creatures: bodies, creatures, the player and its miner.
using Engine;
using GameEntitySystem;
using TemplatesDatabase;

namespace Game
{
	public interface IUpdateable
	{
		int UpdateOrder { get; }

		void Update(float dt);
	}

	public class ComponentBody : Component
	{
		public Vector3 Position;
	}

	public class ComponentCreature : Component
	{
		public ComponentBody ComponentBody
		{
			get
			{
				return this.Entity.FindComponent<ComponentBody>(true);
			}
		}
	}

	public class ComponentPlayer : ComponentCreature
	{
		protected internal override void Load(ValuesDictionary valuesDictionary, IdToEntityMap idToEntityMap)
		{
			this.Project.FindSubsystem<SubsystemPlayer>(true).ComponentPlayer = this;
		}
	}

	public abstract class ComponentBehavior : Component
	{
		public abstract float ImportanceLevel { get; }
	}

	public class ComponentMiner : Component
	{
		public const float Reach = 8f;

		public int ActiveBlockValue;

		public int ActiveBlockCount;

		/// <summary>
		/// The first cell that is not air along the ray, within reach; else null.
		/// </summary>
		public TerrainRaycastResult? PickTerrainForDigging(Vector3 start, Vector3 direction)
		{
			return this.Project.FindSubsystem<SubsystemTerrain>(true).Raycast(start, start + Vector3.Normalize(direction) * Reach);
		}

		/// <summary>
		/// The active slot's count goes down by count; at 0 the slot is empty.
		/// </summary>
		public void RemoveActiveTool(int count)
		{
			this.ActiveBlockCount -= count;
			if (this.ActiveBlockCount <= 0)
			{
				this.ActiveBlockCount = 0;
				this.ActiveBlockValue = 0;
			}
		}

		/// <summary>
		/// The active block's behaviors get the use in turn until one handles it.
		/// </summary>
		public bool Use(Vector3 start, Vector3 direction)
		{
			foreach (SubsystemBlockBehavior behavior in SubsystemBlockBehavior.GetBehaviors(this.Project, TerrainData.ExtractContents(this.ActiveBlockValue)))
			{
				if (behavior.OnUse(start, direction, this))
				{
					return true;
				}
			}
			return false;
		}
	}
}
