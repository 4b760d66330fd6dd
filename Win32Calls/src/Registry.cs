using System;
using System.IO;

namespace Win32Calls
{
	/// <summary>
	/// Profile (INI file) calls, read in managed code.
	/// </summary>
	public static class Registry
	{
		/// <summary>
		/// Reads the value of Key in [Section] of the INI file; section and key names match case-insensitively
		/// and the value is trimmed. Value gets Default when the file, the section or the key is missing.
		/// </summary>
		public static void GetPrivateProfileStringW(string Section, string Key, string Default, ref string Value, string FilePath)
		{
			Value = Default;
			if (!File.Exists(FilePath))
			{
				return;
			}
			bool bInSection = false;
			foreach (string rawline in File.ReadAllLines(FilePath))
			{
				string line = rawline.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					bInSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
				}
				else if (bInSection)
				{
					int equal = line.IndexOf('=');
					if (equal > 0 && string.Equals(line.Substring(0, equal).Trim(), Key, StringComparison.OrdinalIgnoreCase))
					{
						Value = line.Substring(equal + 1).Trim();
						return;
					}
				}
			}
		}
	}
}
