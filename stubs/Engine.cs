// Stand-in for the host game: its engine (Engine, Engine.Graphics, Engine.Input), its templates
// (TemplatesDatabase) and its XML helpers (XmlUtilities); only what the mod and the stand-in call.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Engine
{
	public struct Vector3
	{
		public static readonly Vector3 Zero = new Vector3(0f, 0f, 0f);

		public float X;

		public float Y;

		public float Z;

		public Vector3(float x, float y, float z)
		{
			this.X = x;
			this.Y = y;
			this.Z = z;
		}

		public float Length()
		{
			return MathF.Sqrt(this.X * this.X + this.Y * this.Y + this.Z * this.Z);
		}

		public static Vector3 Normalize(Vector3 v)
		{
			return v * (1f / v.Length());
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public static Vector3 operator *(Vector3 v, float s)
		{
			return new Vector3(v.X * s, v.Y * s, v.Z * s);
		}

		public override string ToString()
		{
			return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", this.X, this.Y, this.Z);
		}
	}

	/// <summary>
	/// Only translations are ever built, so a matrix is its translation.
	/// </summary>
	public struct Matrix
	{
		public Vector3 Translation;

		public static Matrix CreateTranslation(float x, float y, float z)
		{
			return new Matrix { Translation = new Vector3(x, y, z) };
		}

		public static Matrix operator *(Matrix a, Matrix b)
		{
			return new Matrix { Translation = a.Translation + b.Translation };
		}

		public Vector3 Transform(Vector3 v)
		{
			return v + this.Translation;
		}
	}
}

namespace Engine.Graphics
{
	public struct Vertex
	{
		public Vector3 Position;

		public Vector3 TextureCoordinates;
	}

	public class ModelBone
	{
		public Matrix Transform;
	}

	public class ModelMeshPart
	{
		public readonly List<Vertex> Vertices = new List<Vertex>();
	}

	public class ModelMesh
	{
		public string Name;

		public ModelBone ParentBone = new ModelBone();

		public ModelMeshPart[] MeshParts;
	}

	/// <summary>
	/// A blank placeholder: one mesh named after the file, with one part, a unit triangle whose
	/// texture coordinates are 0.
	/// </summary>
	public class Model
	{
		private readonly ModelMesh mesh;

		public Model(string name)
		{
			ModelMeshPart part = new ModelMeshPart();
			foreach (Vector3 position in new[] { Vector3.Zero, new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 0f) })
			{
				part.Vertices.Add(new Vertex { Position = position });
			}
			this.mesh = new ModelMesh { Name = name, MeshParts = new[] { part } };
		}

		public ModelMesh FindMesh(string name)
		{
			return this.mesh.Name == name ? this.mesh : null;
		}
	}

	/// <summary>
	/// The renderer: it keeps the vertices drawn into it, so a draw can be read back.
	/// </summary>
	public class PrimitivesRenderer3D
	{
		public readonly List<Vertex> Vertices = new List<Vertex>();
	}
}

namespace Engine.Input
{
	/// <summary>
	/// The input that presses a button: the widget pressed since the last frame.
	/// </summary>
	public static class Touch
	{
		public static object Pressed;
	}
}

namespace TemplatesDatabase
{
	/// <summary>
	/// A template's values; "Class" holds the full name of the class it makes.
	/// </summary>
	public class ValuesDictionary : Dictionary<string, object>
	{
	}
}

namespace XmlUtilities
{
	public static class XmlUtils
	{
		public static string GetAttributeValue(XElement node, string name)
		{
			return (string)node.Attribute(name);
		}
	}
}
