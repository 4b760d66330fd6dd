using System;
using System.Collections;
using System.Drawing;

using Microsoft.DirectX;

namespace Belrivel.Entities
{
	/// <summary>
	/// A kind of entity that the modeler makes, by its class name.
	/// </summary>
	public class SupportedEntity
	{
		public readonly string Name;
		public readonly Type Type;

		public SupportedEntity(string Name, Type Type)
		{
			this.Name = Name;
			this.Type = Type;
		}
	}

	public static class SupportedEntities
	{
		static SupportedEntity[] All = new SupportedEntity[] {
			new SupportedEntity("body", typeof(EntityBody)),
			new SupportedEntity("hinge", typeof(EntityJointHinge)),
			new SupportedEntity("box", typeof(EntityBox)),
			new SupportedEntity("sphere", typeof(EntitySphere)),
			new SupportedEntity("cylinder", typeof(EntityCylinder)),
			new SupportedEntity("rectangle2D", typeof(EntityGeomMeshRectangle2D)),
			new SupportedEntity("rbox", typeof(EntityRenderBox)),
			new SupportedEntity("rsphere", typeof(EntityRenderSphere)),
			new SupportedEntity("rcylinder", typeof(EntityRenderCylinder)),
			new SupportedEntity("rplane", typeof(EntityRenderPlane)),
			new SupportedEntity("rlight", typeof(EntityRenderLight))
		};

		/// <summary>
		/// The kind of that class name, or null.
		/// </summary>
		public static SupportedEntity Query(string Name)
		{
			foreach (SupportedEntity s in All)
			{
				if (s.Name == Name)
					return s;
			}
			return null;
		}

		internal static string ClassOf(Type Type)
		{
			foreach (SupportedEntity s in All)
			{
				if (s.Type == Type)
					return s.Name;
			}
			return "";
		}
	}

	public enum LightStyle { PointLight }

	/// <summary>
	/// An entity of a PHX: it is placed by its matrix relative to its parent, or to the world when
	/// it has none.
	/// </summary>
	public class Entity
	{
		public string Name = "";
		public Entity Parent;
		protected Matrix Relative = Matrix.Identity;

		public string GetClass()
		{
			return SupportedEntities.ClassOf(GetType());
		}

		public virtual void Startup()
		{
		}

		/// <summary>
		/// Makes Parent the entity's parent; its relative matrix stays as it was.
		/// </summary>
		public void AttachTo(Entity Parent)
		{
			this.Parent = Parent;
		}

		public void SetRelativeMatrix(Matrix Matrix)
		{
			Relative = Matrix;
		}

		public Matrix GetAbsoluteMatrix()
		{
			return (Parent == null) ? Relative : Relative * Parent.GetAbsoluteMatrix();
		}

		/// <summary>
		/// Writes the entity's own data into the table, or reads it back from it.
		/// </summary>
		public virtual void Serialize(Hashtable Hash, bool Write)
		{
			Matrix m = Relative;
			float[] v = Floats(Hash, "Matrix", Write, m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24, m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44);
			m.M11 = v[0]; m.M12 = v[1]; m.M13 = v[2]; m.M14 = v[3];
			m.M21 = v[4]; m.M22 = v[5]; m.M23 = v[6]; m.M24 = v[7];
			m.M31 = v[8]; m.M32 = v[9]; m.M33 = v[10]; m.M34 = v[11];
			m.M41 = v[12]; m.M42 = v[13]; m.M43 = v[14]; m.M44 = v[15];
			Relative = m;
		}

		/// <summary>
		/// Writes the values as a list under the key and returns them, or returns the list read from it.
		/// </summary>
		protected static float[] Floats(Hashtable Hash, string Key, bool Write, params float[] Values)
		{
			if (Write)
				Hash[Key] = new ArrayList(Values);
			return (float[])((ArrayList)Hash[Key]).ToArray(typeof(float));
		}
	}

	public class EntityMoveable : Entity
	{
		Vector3 Scale = new Vector3(1, 1, 1);

		/// <summary>
		/// The entity's size along its axes; ScalableAxes (1 or 0 each) are those that a size applies to.
		/// </summary>
		public void SetPhysicsScale(Vector3 Scale, Vector3 ScalableAxes)
		{
			this.Scale = Scale;
		}

		public Vector3 GetPhysicsScale()
		{
			return Scale;
		}

		public override void Serialize(Hashtable Hash, bool Write)
		{
			base.Serialize(Hash, Write);
			float[] v = Floats(Hash, "Scale", Write, Scale.X, Scale.Y, Scale.Z);
			Scale = new Vector3(v[0], v[1], v[2]);
		}
	}

	/// <summary>
	/// A shape that collides, placed in the world; it is seen through its render shape and belongs
	/// to the body that it is attached to.
	/// </summary>
	public abstract class EntityPhysics : EntityMoveable
	{
		EntityBody Body;
		EntityRenderBasic Shape;

		protected abstract EntityRenderBasic CreateShape();

		public override void Startup()
		{
			Shape = CreateShape();
		}

		public EntityRenderBasic GetShape()
		{
			return Shape;
		}

		internal void SetBody(EntityBody Body)
		{
			this.Body = Body;
		}

		/// <summary>
		/// Also writes the name of its body and its render shape's data; reading takes neither back.
		/// </summary>
		public override void Serialize(Hashtable Hash, bool Write)
		{
			base.Serialize(Hash, Write);
			if (Write)
			{
				Hash["Body"] = (Body != null) ? Body.Name : "";
				Hashtable ShapeHash = new Hashtable();
				Shape.Serialize(ShapeHash, true);
				Hash["Shape"] = ShapeHash;
			}
		}
	}

	public class EntityBox : EntityPhysics
	{
		protected override EntityRenderBasic CreateShape()
		{
			return new EntityRenderBox();
		}
	}

	public class EntitySphere : EntityPhysics
	{
		protected override EntityRenderBasic CreateShape()
		{
			return new EntityRenderSphere();
		}
	}

	public class EntityCylinder : EntityPhysics
	{
		protected override EntityRenderBasic CreateShape()
		{
			return new EntityRenderCylinder();
		}
	}

	/// <summary>
	/// A flat rectangle of the ground, made of segments along X and Z.
	/// </summary>
	public class EntityGeomMeshRectangle2D : EntityPhysics
	{
		int SegmentsX = 1;
		int SegmentsZ = 1;

		protected override EntityRenderBasic CreateShape()
		{
			return new EntityRenderPlane();
		}

		public void SetSegments(int SegmentsX, int SegmentsZ)
		{
			this.SegmentsX = SegmentsX;
			this.SegmentsZ = SegmentsZ;
		}

		public override void Serialize(Hashtable Hash, bool Write)
		{
			base.Serialize(Hash, Write);
			float[] v = Floats(Hash, "Segments", Write, SegmentsX, SegmentsZ);
			SetSegments((int)v[0], (int)v[1]);
		}
	}

	public class EntityRender : EntityMoveable
	{
	}

	/// <summary>
	/// A primitive that is drawn with a material.
	/// </summary>
	public class EntityRenderBasic : EntityRender
	{
		Color Ambient = Color.Black, Diffuse = Color.Gray, Specular = Color.Black, Emissive = Color.Black;
		float Power;

		public void SetMaterial(Color Ambient, Color Diffuse, Color Specular, Color Emissive, float Power)
		{
			this.Ambient = Ambient;
			this.Diffuse = Diffuse;
			this.Specular = Specular;
			this.Emissive = Emissive;
			this.Power = Power;
		}

		/// <summary>
		/// The material's colours are kept as ARGB numbers.
		/// </summary>
		public override void Serialize(Hashtable Hash, bool Write)
		{
			base.Serialize(Hash, Write);
			if (Write)
				Hash["Material"] = new ArrayList(new object[] { Ambient.ToArgb(), Diffuse.ToArgb(), Specular.ToArgb(), Emissive.ToArgb(), Power });
			ArrayList v = (ArrayList)Hash["Material"];
			SetMaterial(Color.FromArgb((int)v[0]), Color.FromArgb((int)v[1]), Color.FromArgb((int)v[2]), Color.FromArgb((int)v[3]), (float)v[4]);
		}
	}

	public class EntityRenderBox : EntityRenderBasic
	{
	}

	public class EntityRenderSphere : EntityRenderBasic
	{
	}

	public class EntityRenderCylinder : EntityRenderBasic
	{
	}

	public class EntityRenderPlane : EntityRenderBasic
	{
		public int SegsX = 1;
		public int SegsY = 1;

		public override void Serialize(Hashtable Hash, bool Write)
		{
			base.Serialize(Hash, Write);
			float[] v = Floats(Hash, "Segments", Write, SegsX, SegsY);
			SegsX = (int)v[0];
			SegsY = (int)v[1];
		}
	}

	public class EntityRenderLight : EntityRender
	{
		LightStyle Style;
		Vector3 Attenuations = new Vector3(1, 0, 0);
		Vector3 Diffuse = new Vector3(1, 1, 1);
		float Range;
		float Falloff;

		public void SetRelativePosition(Vector3 Position)
		{
			Relative.M41 = Position.X;
			Relative.M42 = Position.Y;
			Relative.M43 = Position.Z;
		}

		public void SetStyle(LightStyle Style)
		{
			this.Style = Style;
		}

		/// <summary>
		/// The constant, linear and quadratic attenuations.
		/// </summary>
		public void SetAttenuations(float Constant, float Linear, float Quadratic)
		{
			Attenuations = new Vector3(Constant, Linear, Quadratic);
		}

		public void SetDiffuse(Vector3 Diffuse)
		{
			this.Diffuse = Diffuse;
		}

		public void SetRange(float Range, float Falloff)
		{
			this.Range = Range;
			this.Falloff = Falloff;
		}

		public override void Serialize(Hashtable Hash, bool Write)
		{
			base.Serialize(Hash, Write);
			float[] v = Floats(Hash, "Light", Write, (float)Style, Attenuations.X, Attenuations.Y, Attenuations.Z, Diffuse.X, Diffuse.Y, Diffuse.Z, Range, Falloff);
			Style = (LightStyle)(int)v[0];
			Attenuations = new Vector3(v[1], v[2], v[3]);
			Diffuse = new Vector3(v[4], v[5], v[6]);
			SetRange(v[7], v[8]);
		}
	}

	/// <summary>
	/// A rigid body. The physics shapes attached to it keep their own place in the world.
	/// </summary>
	public class EntityBody : Entity
	{
		public void AttachEntityToBody(EntityPhysics Physics)
		{
			Physics.SetBody(this);
		}
	}

	public class EntityJointHinge : Entity
	{
	}
}
