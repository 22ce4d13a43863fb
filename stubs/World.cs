// Stand-in for the host game's world: terrain, the subsystems the mod looks up, block behaviors,
// thrown projectiles and the frames that run the project.
using System;
using System.Collections.Generic;
using System.Linq;
using Engine;
using GameEntitySystem;
using TemplatesDatabase;

namespace Game
{
	public class TerrainData
	{
		private readonly Dictionary<(int, int, int), int> cells = new Dictionary<(int, int, int), int>();

		public int GetCellValue(int x, int y, int z)
		{
			return this.cells.GetValueOrDefault((x, y, z));
		}

		public void SetCellValue(int x, int y, int z, int value)
		{
			this.cells[(x, y, z)] = value;
		}

		public int GetCellContents(int x, int y, int z)
		{
			return ExtractContents(this.GetCellValue(x, y, z));
		}

		public static int ExtractContents(int value)
		{
			return value & 1023;
		}

		/// <summary>
		/// Contents take the low 10 bits, then 4 bits of light, then the data.
		/// </summary>
		public static int MakeBlockValue(int contents, int light, int data)
		{
			return contents | light << 10 | data << 14;
		}
	}

	public struct TerrainRaycastResult
	{
		public Vector3 RaycastStart;

		public Vector3 RaycastEnd;

		public float Distance;
	}

	public struct CellFace
	{
	}

	public class WorldItem
	{
		public Vector3 Position;
	}

	public class SubsystemTerrain : Subsystem
	{
		public readonly TerrainData TerrainData = new TerrainData();

		public void ChangeCell(int x, int y, int z, int value, bool updateModificationCounter)
		{
			this.TerrainData.SetCellValue(x, y, z, value);
		}

		public void DestroyCell(int toolLevel, int x, int y, int z, int newValue, bool noDrop, bool noParticleSystem)
		{
			this.TerrainData.SetCellValue(x, y, z, newValue);
		}

		/// <summary>
		/// Walks the cells along the segment and returns the first that is not air, with the
		/// distance from start to the point where the segment enters it; null when there is none.
		/// </summary>
		public TerrainRaycastResult? Raycast(Vector3 start, Vector3 end)
		{
			float[] from = { start.X, start.Y, start.Z };
			float[] along = { end.X - start.X, end.Y - start.Y, end.Z - start.Z };
			int[] cell = new int[3];
			float[] next = new float[3];
			float[] step = new float[3];
			for (int a = 0; a < 3; a++)
			{
				cell[a] = (int)MathF.Floor(from[a]);
				step[a] = 1f / MathF.Abs(along[a]);
				next[a] = along[a] > 0f ? (cell[a] + 1 - from[a]) * step[a] : along[a] < 0f ? (from[a] - cell[a]) * step[a] : float.PositiveInfinity;
			}
			for (float t = 0f; t <= 1f; )
			{
				if (this.TerrainData.GetCellContents(cell[0], cell[1], cell[2]) != 0)
				{
					return new TerrainRaycastResult { RaycastStart = start, RaycastEnd = end, Distance = t * (end - start).Length() };
				}
				int axis = next[0] < next[1] ? (next[0] < next[2] ? 0 : 2) : (next[1] < next[2] ? 1 : 2);
				t = next[axis];
				cell[axis] += Math.Sign(along[axis]);
				next[axis] += step[axis];
			}
			return null;
		}
	}

	public class SubsystemPickables : Subsystem
	{
		public readonly List<(int Value, int Count, Vector3 Position)> Pickables = new List<(int Value, int Count, Vector3 Position)>();

		public void AddPickable(int value, int count, Vector3 position, Vector3? velocity, Matrix? stuckMatrix)
		{
			this.Pickables.Add((value, count, position));
		}
	}

	public class SubsystemSky : Subsystem
	{
		public readonly List<Vector3> LightningStrikes = new List<Vector3>();

		public void MakeLightningStrike(Vector3 targetPosition)
		{
			this.LightningStrikes.Add(targetPosition);
		}
	}

	public class SubsystemAudio : Subsystem
	{
	}

	public class SubsystemBodies : Subsystem
	{
	}

	public class SubsystemGui : Subsystem
	{
	}

	public class SubsystemEntityFactory : Subsystem
	{
	}

	public class SubsystemGameInfo : Subsystem
	{
		public readonly WorldInfo WorldInfo = new WorldInfo();
	}

	public class SubsystemPlayer : Subsystem
	{
		public ComponentPlayer ComponentPlayer;
	}

	public abstract class SubsystemBlockBehavior : Subsystem
	{
		public abstract int[] HandledBlocks { get; }

		public SubsystemTerrain SubsystemTerrain { get; private set; }

		public virtual bool OnUse(Vector3 start, Vector3 direction, ComponentMiner componentMiner)
		{
			return false;
		}

		public virtual bool OnHitAsProjectile(CellFace? cellFace, ComponentBody componentBody, WorldItem worldItem)
		{
			return false;
		}

		protected internal override void Load(ValuesDictionary valuesDictionary)
		{
			this.SubsystemTerrain = this.Project.FindSubsystem<SubsystemTerrain>(true);
		}

		/// <summary>
		/// The behaviors of a block's contents: those whose HandledBlocks list it, and those the
		/// block names itself.
		/// </summary>
		public static IEnumerable<SubsystemBlockBehavior> GetBehaviors(Project project, int contents)
		{
			string[] named = BlocksManager.Blocks[contents].Behaviors.Split(',');
			return project.Subsystems.OfType<SubsystemBlockBehavior>().Where(behavior => behavior.HandledBlocks.Contains(contents) || named.Contains(behavior.GetType().Name));
		}
	}

	public class SubsystemProjectiles : Subsystem
	{
		/// <summary>
		/// The projectile flies in a straight line until it enters a cell that is not air, at most
		/// 100 blocks; there each behavior of its block gets the hit.
		/// </summary>
		public void FireProjectile(int value, Vector3 position, Vector3 velocity)
		{
			Vector3 direction = Vector3.Normalize(velocity);
			TerrainRaycastResult? hit = this.Project.FindSubsystem<SubsystemTerrain>(true).Raycast(position, position + direction * 100f);
			if (hit == null)
			{
				return;
			}
			WorldItem worldItem = new WorldItem { Position = position + direction * hit.Value.Distance };
			foreach (SubsystemBlockBehavior behavior in SubsystemBlockBehavior.GetBehaviors(this.Project, TerrainData.ExtractContents(value)))
			{
				behavior.OnHitAsProjectile(null, null, worldItem);
			}
		}
	}

	public static class GameManager
	{
		public static Project Project;

		public static Project LoadProject(IEnumerable<ValuesDictionary> subsystemTemplates)
		{
			return Project = new Project(subsystemTemplates);
		}

		/// <summary>
		/// One frame: every updateable component of the project is updated.
		/// </summary>
		public static void Update(float dt)
		{
			foreach (IUpdateable updateable in Project.Entities.SelectMany(entity => entity.Components).OfType<IUpdateable>())
			{
				updateable.Update(dt);
			}
		}
	}

	public class Random
	{
		private readonly System.Random random = new System.Random();

		public float UniformFloat(float min, float max)
		{
			return min + (max - min) * (float)this.random.NextDouble();
		}
	}

	public class StateMachine
	{
	}
}
