/*
 * Copies strings into null-terminated UTF-16 buffers in unmanaged memory, and prints a Vector3 on
 * one line.
 */
using System;
using Microsoft.DirectX;

namespace Belrivel.Tools
{
	public class Tools
	{
		public static unsafe void STRINGCOPYTOWCHAR(string pString, char* pChars)
		{
			int index = 0;
			for (; index < pString.Length; index++)
			{
				pChars[index] = pString[index];
			}
			pChars[index] = '\0';
		}

		public static unsafe char* STRINGTOWCHAR(string pString)
		{
			uint count = (uint)(pString.Length + 1);
			// Each char takes two bytes. A count past int.MaxValue requests uint.MaxValue instead
			// of wrapping.
			uint size = count <= int.MaxValue ? count << 1 : uint.MaxValue;
			char* chars = (char*)NativeHelpers.@new(size);
			STRINGCOPYTOWCHAR(pString, chars);
			return chars;
		}

		public static void PRINT(Vector3 v)
		{
			Console.WriteLine("{0} {1} {2} ", v.X, v.Y, v.Z);
		}
	}
}
