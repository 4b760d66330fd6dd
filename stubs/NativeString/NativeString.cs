// Stand-in for the native string class pelravik::lib::String, which Belrivel.Moda and Belrivel.CStoCPP3D hold through
// pointers: a buffer of characters and its length, in unmanaged memory. Compiled into both.
using System;
using System.Runtime.InteropServices;

internal static unsafe class NativeString
{
	// A pelravik::lib::String holds a buffer pointer and its length in characters.
	static char** Buffer(pelravik.lib.String* s)
	{
		return (char**)s;
	}

	static int* Length(pelravik.lib.String* s)
	{
		return (int*)((byte*)s + sizeof(char*));
	}

	public static void Assign(pelravik.lib.String* pDest, char* chars, int length)
	{
		Destruct(pDest);
		char* copy = (char*)Marshal.AllocHGlobal(length * sizeof(char));
		for (int i = 0; i < length; i++)
		{
			copy[i] = chars[i];
		}
		*Buffer(pDest) = copy;
		*Length(pDest) = length;
	}

	public static void Copy(pelravik.lib.String* pDest, pelravik.lib.String* pSource)
	{
		if (pDest != pSource)
			Assign(pDest, *Buffer(pSource), *Length(pSource));
	}

	public static void Destruct(pelravik.lib.String* s)
	{
		if (*Buffer(s) != null)
		{
			Marshal.FreeHGlobal((IntPtr)(*Buffer(s)));
		}
		*Buffer(s) = null;
		*Length(s) = 0;
	}
}
