// Stand-in for the host game's blocks: the block types the mod derives from, the block table the
// host fills from the mod's types, and block meshes drawn into the renderer stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using Engine;
using Engine.Graphics;

namespace Game
{
	public abstract class Block
	{
		public float DigResilience;

		/// <summary>
		/// Comma-separated names of the SubsystemBlockBehaviors that this block names itself; they
		/// serve it besides those whose HandledBlocks list it.
		/// </summary>
		public virtual string Behaviors
		{
			get
			{
				return string.Empty;
			}
		}

		public virtual void Initialize()
		{
		}

		public virtual void GenerateTerrainVertices(BlockGeometryGenerator generator, TerrainGeometrySubsets geometry, int value, int x, int y, int z)
		{
		}

		public virtual void DrawBlock(PrimitivesRenderer3D primitivesRenderer, int value, float size, ref Matrix matrix, DrawBlockEnvironmentData environmentData)
		{
		}
	}

	/// <summary>
	/// What a slot of the block table holds when no type fills it.
	/// </summary>
	public class PlainBlock : Block
	{
	}

	public abstract class FlatBlock : Block
	{
	}

	public abstract class ToolBlock : Block
	{
		public readonly int HandleTextureSlot;

		public readonly int HeadTextureSlot;

		protected ToolBlock(int handleTextureSlot, int headTextureSlot)
		{
			this.HandleTextureSlot = handleTextureSlot;
			this.HeadTextureSlot = headTextureSlot;
		}
	}

	public abstract class AxeBlock : ToolBlock
	{
		protected AxeBlock(int handleTextureSlot, int headTextureSlot) : base(handleTextureSlot, headTextureSlot)
		{
		}
	}

	public abstract class MacheteBlock : ToolBlock
	{
		protected MacheteBlock(int handleTextureSlot, int headTextureSlot) : base(handleTextureSlot, headTextureSlot)
		{
		}
	}

	public abstract class PickaxeBlock : ToolBlock
	{
		protected PickaxeBlock(int handleTextureSlot, int headTextureSlot) : base(handleTextureSlot, headTextureSlot)
		{
		}
	}

	public abstract class ShovelBlock : ToolBlock
	{
		protected ShovelBlock(int handleTextureSlot, int headTextureSlot) : base(handleTextureSlot, headTextureSlot)
		{
		}
	}

	public abstract class SpearBlock : ToolBlock
	{
		protected SpearBlock(int handleTextureSlot, int headTextureSlot) : base(handleTextureSlot, headTextureSlot)
		{
		}
	}

	public static class BlocksManager
	{
		/// <summary>
		/// Indexed by contents, which take the low 10 bits of a block value.
		/// </summary>
		public static Block[] Blocks = new Block[1024];

		/// <summary>
		/// The host's block registration: each concrete Block type with a const Index is created
		/// at Blocks[Index], slots no type fills hold a plain block, then each is initialized.
		/// </summary>
		public static void Initialize(IEnumerable<TypeInfo> types)
		{
			Blocks = new Block[1024];
			foreach (TypeInfo type in types)
			{
				FieldInfo index = type.GetField("Index");
				if (type.IsSubclassOf(typeof(Block)) && !type.IsAbstract && index != null && index.IsLiteral)
				{
					Blocks[(int)index.GetValue(null)] = (Block)Activator.CreateInstance(type);
				}
			}
			for (int i = 0; i < Blocks.Length; i++)
			{
				Blocks[i] = Blocks[i] ?? new PlainBlock();
				Blocks[i].Initialize();
			}
		}

		public static void DrawMeshBlock(PrimitivesRenderer3D primitivesRenderer, BlockMesh blockMesh, float size, ref Matrix matrix, DrawBlockEnvironmentData environmentData)
		{
			foreach (Vertex vertex in blockMesh.Vertices)
			{
				primitivesRenderer.Vertices.Add(new Vertex { Position = matrix.Transform(vertex.Position * size), TextureCoordinates = vertex.TextureCoordinates });
			}
		}
	}

	public class BlockMesh
	{
		public readonly List<Vertex> Vertices = new List<Vertex>();

		public static Matrix GetBoneAbsoluteTransform(ModelBone modelBone)
		{
			return modelBone.Transform;
		}

		public void AppendModelMeshPart(ModelMeshPart meshPart, Matrix matrix)
		{
			foreach (Vertex vertex in meshPart.Vertices)
			{
				this.Vertices.Add(new Vertex { Position = matrix.Transform(vertex.Position), TextureCoordinates = vertex.TextureCoordinates });
			}
		}

		public void TransformTextureCoordinates(Matrix matrix)
		{
			for (int i = 0; i < this.Vertices.Count; i++)
			{
				this.Vertices[i] = new Vertex { Position = this.Vertices[i].Position, TextureCoordinates = matrix.Transform(this.Vertices[i].TextureCoordinates) };
			}
		}

		public void AppendBlockMesh(BlockMesh blockMesh)
		{
			this.Vertices.AddRange(blockMesh.Vertices);
		}
	}

	public class BlockGeometryGenerator
	{
	}

	public class TerrainGeometrySubsets
	{
	}

	public class DrawBlockEnvironmentData
	{
	}
}
