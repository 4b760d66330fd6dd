// Stand-in for the Managed DirectX math types (Microsoft.DirectX.dll), which can't be had here:
// only the members that the project calls, doing the real math (row vectors, as Direct3D uses).
using System;

namespace Microsoft.DirectX
{
	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}

	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}
	}

	public struct Matrix
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		public static Matrix Identity
		{
			get
			{
				Matrix m = new Matrix();
				m.M11 = m.M22 = m.M33 = m.M44 = 1f;
				return m;
			}
		}

		/// <summary>
		/// Rotation of angle radians about the X axis: Y turns towards Z.
		/// </summary>
		public static Matrix RotationX(float angle)
		{
			Matrix m = Identity;
			float c = (float)Math.Cos(angle);
			float s = (float)Math.Sin(angle);
			m.M22 = c;
			m.M23 = s;
			m.M32 = -s;
			m.M33 = c;
			return m;
		}

		/// <summary>
		/// Rotation of angle radians about the axis, turning as RotationX does about X.
		/// </summary>
		public static Matrix RotationAxis(Vector3 axisRotation, float angle)
		{
			float l = (float)Math.Sqrt(axisRotation.X * axisRotation.X + axisRotation.Y * axisRotation.Y + axisRotation.Z * axisRotation.Z);
			float x = axisRotation.X / l, y = axisRotation.Y / l, z = axisRotation.Z / l;
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle), t = 1 - c;
			Matrix m = Identity;
			m.M11 = t * x * x + c; m.M12 = t * x * y + s * z; m.M13 = t * x * z - s * y;
			m.M21 = t * x * y - s * z; m.M22 = t * y * y + c; m.M23 = t * y * z + s * x;
			m.M31 = t * x * z + s * y; m.M32 = t * y * z - s * x; m.M33 = t * z * z + c;
			return m;
		}

		float[] ToArray()
		{
			return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
		}

		/// <summary>
		/// Replaces the matrix with its inverse (Gauss-Jordan elimination with partial pivoting).
		/// </summary>
		public void Invert()
		{
			float[] a = ToArray();
			float[] r = Identity.ToArray();
			for (int col = 0; col < 4; col++)
			{
				int pivot = col;
				for (int row = col + 1; row < 4; row++)
				{
					if (Math.Abs(a[row * 4 + col]) > Math.Abs(a[pivot * 4 + col]))
						pivot = row;
				}
				for (int k = 0; k < 4; k++)
				{
					float t = a[col * 4 + k]; a[col * 4 + k] = a[pivot * 4 + k]; a[pivot * 4 + k] = t;
					t = r[col * 4 + k]; r[col * 4 + k] = r[pivot * 4 + k]; r[pivot * 4 + k] = t;
				}
				float d = a[col * 4 + col];
				for (int k = 0; k < 4; k++)
				{
					a[col * 4 + k] /= d;
					r[col * 4 + k] /= d;
				}
				for (int row = 0; row < 4; row++)
				{
					float f = a[row * 4 + col];
					if (row == col || f == 0)
						continue;
					for (int k = 0; k < 4; k++)
					{
						a[row * 4 + k] -= f * a[col * 4 + k];
						r[row * 4 + k] -= f * r[col * 4 + k];
					}
				}
			}
			M11 = r[0]; M12 = r[1]; M13 = r[2]; M14 = r[3];
			M21 = r[4]; M22 = r[5]; M23 = r[6]; M24 = r[7];
			M31 = r[8]; M32 = r[9]; M33 = r[10]; M34 = r[11];
			M41 = r[12]; M42 = r[13]; M43 = r[14]; M44 = r[15];
		}

		public static Matrix operator *(Matrix a, Matrix b)
		{
			Matrix r;
			r.M11 = a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31 + a.M14 * b.M41;
			r.M12 = a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32 + a.M14 * b.M42;
			r.M13 = a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33 + a.M14 * b.M43;
			r.M14 = a.M11 * b.M14 + a.M12 * b.M24 + a.M13 * b.M34 + a.M14 * b.M44;
			r.M21 = a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31 + a.M24 * b.M41;
			r.M22 = a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32 + a.M24 * b.M42;
			r.M23 = a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33 + a.M24 * b.M43;
			r.M24 = a.M21 * b.M14 + a.M22 * b.M24 + a.M23 * b.M34 + a.M24 * b.M44;
			r.M31 = a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31 + a.M34 * b.M41;
			r.M32 = a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32 + a.M34 * b.M42;
			r.M33 = a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33 + a.M34 * b.M43;
			r.M34 = a.M31 * b.M14 + a.M32 * b.M24 + a.M33 * b.M34 + a.M34 * b.M44;
			r.M41 = a.M41 * b.M11 + a.M42 * b.M21 + a.M43 * b.M31 + a.M44 * b.M41;
			r.M42 = a.M41 * b.M12 + a.M42 * b.M22 + a.M43 * b.M32 + a.M44 * b.M42;
			r.M43 = a.M41 * b.M13 + a.M42 * b.M23 + a.M43 * b.M33 + a.M44 * b.M43;
			r.M44 = a.M41 * b.M14 + a.M42 * b.M24 + a.M43 * b.M34 + a.M44 * b.M44;
			return r;
		}
	}
}
