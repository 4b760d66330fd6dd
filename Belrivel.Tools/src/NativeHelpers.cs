/*
 * Moves values between managed DirectX types and raw native structs by reading or writing them as
 * consecutive floats through pointers, and wraps Math for C runtime math names. Vectors, colors
 * and strings go out to native memory, and matrices come back into managed Matrix values. ToChars
 * allocates through @new, so the garbage collector never frees its buffer.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.DirectX;

internal static partial class NativeHelpers
{
	/// <summary>
	/// Native operator new: unmanaged memory of size bytes, which the garbage collector never moves.
	/// </summary>
	public static unsafe void* @new(uint size)
	{
		// AllocHGlobal throws OutOfMemoryException rather than returning null when the request
		// fails, and it does not zero the bytes.
		return (void*)Marshal.AllocHGlobal((IntPtr)size);
	}

	internal static float fabsf(float _X)
	{
		return Math.Abs(_X);
	}

	internal static float asinf(float _X)
	{
		return (float)Math.Asin(_X);
	}

	internal static float atan2f(float _Y, float _X)
	{
		return (float)Math.Atan2(_Y, _X);
	}

	internal static float cosf(float _X)
	{
		return (float)Math.Cos(_X);
	}

	internal static float sinf(float _X)
	{
		return (float)Math.Sin(_X);
	}

	internal static float asin(float _X)
	{
		return (float)Math.Asin(_X);
	}

	internal static float atan2(float _Y, float _X)
	{
		return (float)Math.Atan2(_Y, _X);
	}

	internal static float cos(float _X)
	{
		return (float)Math.Cos(_X);
	}

	internal static float fabs(float _X)
	{
		return Math.Abs(_X);
	}

	internal static float sin(float _X)
	{
		return (float)Math.Sin(_X);
	}

	/// <summary>
	/// Writes X, Y and Z to the first three floats of the target, which must have room for them.
	/// </summary>
	internal unsafe static void ToNativeVector(Vector3 vm, D3DXVECTOR3* v)
	{
		((float*)v)[0] = vm.X;
		((float*)v)[1] = vm.Y;
		((float*)v)[2] = vm.Z;
	}

	/// <summary>
	/// Any nonzero component becomes 1 and zero stays 0, whatever the sign: (-3, 0, 0.5) becomes
	/// (1, 0, 1). NaN also becomes 1, since NaN != 0 holds.
	/// </summary>
	internal unsafe static void ToMask(D3DXVECTOR3* v)
	{
		if (((float*)v)[0] != 0f)
		{
			((float*)v)[0] = 1f;
		}
		else
		{
			((float*)v)[0] = 0f;
		}
		if (((float*)v)[1] != 0f)
		{
			((float*)v)[1] = 1f;
		}
		else
		{
			((float*)v)[1] = 0f;
		}
		if (((float*)v)[2] != 0f)
		{
			((float*)v)[2] = 1f;
		}
		else
		{
			((float*)v)[2] = 0f;
		}
	}

	/// <summary>
	/// Keeps only the sign: (-3, 0, 0.5) becomes (-1, 0, 1). A NaN fails the &gt; 0 test and
	/// becomes -1.
	/// </summary>
	internal unsafe static void ToSign(D3DXVECTOR3* v)
	{
		if (((float*)v)[0] != 0f)
		{
			((float*)v)[0] = (((float*)v)[0] > 0f) ? 1f : -1f;
		}
		else
		{
			((float*)v)[0] = 0f;
		}
		if (((float*)v)[1] != 0f)
		{
			((float*)v)[1] = (((float*)v)[1] > 0f) ? 1f : -1f;
		}
		else
		{
			((float*)v)[1] = 0f;
		}
		if (((float*)v)[2] != 0f)
		{
			((float*)v)[2] = (((float*)v)[2] > 0f) ? 1f : -1f;
		}
		else
		{
			((float*)v)[2] = 0f;
		}
	}

	internal unsafe static void Check(D3DXVECTOR3* v, [MarshalAs(UnmanagedType.U1)] bool ZeroForbidden)
	{
		// Components are checked in the order X, Y, Z. The first bad one throws, so the ones after
		// it go unchecked.
		Check(((float*)v)[0], ZeroForbidden);
		Check(((float*)v)[1], ZeroForbidden);
		Check(((float*)v)[2], ZeroForbidden);
	}

	/// <summary>
	/// A component must be a finite number, and not zero where zero is forbidden.
	/// </summary>
	internal static void Check(ValueType value, [MarshalAs(UnmanagedType.U1)] bool ZeroForbidden)
	{
		// Unboxing needs exactly a boxed float. A boxed double or int throws InvalidCastException
		// here.
		float f = (float)value;
		if (float.IsNaN(f) || float.IsInfinity(f) || (ZeroForbidden && f == 0f))
		{
			throw new ArgumentOutOfRangeException("value", f, "invalid vector component");
		}
	}

	/// <summary>
	/// Reads sixteen floats row by row, so float 4 starts row two and float 12 starts row four.
	/// </summary>
	internal unsafe static void ToManagedMatrix(D3DXMATRIX* m, ref Matrix M)
	{
		M.M11 = ((float*)m)[0];
		M.M12 = ((float*)m)[1];
		M.M13 = ((float*)m)[2];
		M.M14 = ((float*)m)[3];
		M.M21 = ((float*)m)[4];
		M.M22 = ((float*)m)[5];
		M.M23 = ((float*)m)[6];
		M.M24 = ((float*)m)[7];
		M.M31 = ((float*)m)[8];
		M.M32 = ((float*)m)[9];
		M.M33 = ((float*)m)[10];
		M.M34 = ((float*)m)[11];
		M.M41 = ((float*)m)[12];
		M.M42 = ((float*)m)[13];
		M.M43 = ((float*)m)[14];
		M.M44 = ((float*)m)[15];
	}

	/// <summary>
	/// Each channel is divided by 255, so a byte of 255 maps to 1.0 and 128 to about 0.502; alpha
	/// is the fourth float, after R, G and B.
	/// </summary>
	internal unsafe static void ToColorValue(Color c, _D3DCOLORVALUE* v)
	{
		((float*)v)[3] = (float)(c.A / 255.0);
		((float*)v)[0] = (float)(c.R / 255.0);
		((float*)v)[1] = (float)(c.G / 255.0);
		((float*)v)[2] = (float)(c.B / 255.0);
	}

	/// <summary>
	/// Packs A into the top byte, then R, G and B: A=255, R=16, G=32, B=48 gives 0xFF102030.
	/// </summary>
	internal unsafe static void ToArgb(Color c, uint* v)
	{
		*v = c.B | ((c.G | ((c.R | ((uint)c.A << 8)) << 8)) << 8);
	}

	/// <summary>
	/// The buffer needs room for Length + 1 chars. An empty string skips the loop and writes only
	/// the terminator, at index 0.
	/// </summary>
	internal static unsafe void CopyToChars(string pString, char* pChars)
	{
		int index = 0;
		int last = pString.Length - 1;
		if (index <= last)
		{
			while (true)
			{
				pChars[index] = pString[index];
				if (index == last)
				{
					break;
				}
				index++;
			}
			index = last + 1;
		}
		pChars[index] = '\0';
	}

	internal static unsafe char* ToChars(string pString)
	{
		// Asks for two bytes per char plus two for the terminator, so "abc" needs 8 bytes. When
		// Length + 1 exceeds int.MaxValue, the request becomes uint.MaxValue instead of wrapping.
		char* array = (char*)@new(((uint)pString.Length + 1u <= int.MaxValue) ? ((uint)(2 * pString.Length + 2)) : uint.MaxValue);
		int index = 0;
		int last = pString.Length - 1;
		if (index <= last)
		{
			while (true)
			{
				array[index] = pString[index];
				if (index == last)
				{
					break;
				}
				index++;
			}
			index = last + 1;
		}
		array[index] = '\0';
		return array;
	}

	internal static void PrintMatrix(ref Matrix M)
	{
		Console.WriteLine("{0} {1} {2} {3}", M.M11, M.M12, M.M13, M.M14);
		Console.WriteLine("{0} {1} {2} {3}", M.M21, M.M22, M.M23, M.M24);
		Console.WriteLine("{0} {1} {2} {3}", M.M31, M.M32, M.M33, M.M34);
		Console.WriteLine("{0} {1} {2} {3}", M.M41, M.M42, M.M43, M.M44);
	}

	/// <summary>
	/// Returns an angle in [-π, π): 7 becomes about 0.717 and -4 about 2.283, while exactly π maps
	/// to -π.
	/// </summary>
	internal static double NormalizeAngle(double angle)
	{
		if (angle >= Math.PI)
		{
			do
			{
				angle -= Math.PI * 2.0;
			}
			while (angle >= Math.PI);
		}
		if (angle < 0.0 - Math.PI)
		{
			do
			{
				angle += Math.PI * 2.0;
			}
			while (angle < 0.0 - Math.PI);
		}
		return angle;
	}
}
