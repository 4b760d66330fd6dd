using System;
using Microsoft.DirectX;

namespace ToolsExample
{
	class Program
	{
		static unsafe void Main(string[] args)
		{
			string text = args.Length > 0 ? args[0] : "Belrivel";

			// A new zero-terminated wide string in native memory.
			char* chars = Belrivel.Tools.Tools.STRINGTOWCHAR(text);
			Console.WriteLine(new string(chars));

			// A copy into a buffer of Length + 1 characters.
			char* buffer = stackalloc char[text.Length + 1];
			Belrivel.Tools.Tools.STRINGCOPYTOWCHAR(text.ToUpper(), buffer);
			Console.WriteLine(new string(buffer));

			Belrivel.Tools.Tools.PRINT(new Vector3(1, 2.5f, -3));
		}
	}
}
