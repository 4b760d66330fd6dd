using System;
using System.IO;

namespace Belrivel.Static
{
	/// <summary>
	/// The install tree, set from its root by Tools.StartupStatics, and the folders last used.
	/// </summary>
	public static class Folders
	{
		public static string BinFolder = "";
		public static string VersionFolder = "";
		public static string DevicesCoreFolder = "";
		public static string DevicesPluginsFolder = "";
		public static string WizardsFolder = "";
		public static string CompatibilityPluginsFolder = "";
		public static string DocumentationFolder = "";
		public static string LastProjectFolder = "";
		public static string LastImportFolder = "";
	}

	public static class Files
	{
		public static string CurrentProjectFilePath = "";
		public static string DocumentationFile = "Belrivel.htm";
	}

	public static class Tools
	{
		/// <summary>
		/// Sets the folders from the install root, the parent of bin.
		/// </summary>
		public static void StartupStatics(string RootFolder)
		{
			Folders.VersionFolder = RootFolder;
			Folders.BinFolder = Path.Combine(RootFolder, "bin");
			Folders.DevicesCoreFolder = Path.Combine(RootFolder, Path.Combine("Devices", "Core"));
			Folders.DevicesPluginsFolder = Path.Combine(RootFolder, Path.Combine("Devices", "Plugins"));
			Folders.WizardsFolder = Path.Combine(RootFolder, "Wizards");
			Folders.CompatibilityPluginsFolder = Path.Combine(RootFolder, "Compatibility");
			Folders.DocumentationFolder = Path.Combine(RootFolder, "Documentation");
		}

		/// <summary>
		/// A relative path is taken from BaseFolder; the result is absolute and normalized.
		/// </summary>
		public static string ToFullPath(string Path, string BaseFolder)
		{
			if (System.IO.Path.IsPathRooted(Path))
				return System.IO.Path.GetFullPath(Path);

			return System.IO.Path.GetFullPath(System.IO.Path.Combine(BaseFolder, Path));
		}

		/// <summary>
		/// A relative path is taken from the version folder; "" stays "".
		/// </summary>
		public static string ToFullPath(string Path)
		{
			return (Path != "") ? ToFullPath(Path, Folders.VersionFolder) : "";
		}

		/// <summary>
		/// The path below the version folder, or the full path when the file is not below it; a
		/// relative path is taken from the version folder, and "" stays "".
		/// </summary>
		public static string FullPathToVersionRelative(string Path)
		{
			if (Path == "")
				return "";

			string Relative = "", Absolute = "";
			ComputeRelativeAndAbsoluteFromReferenceDirectory(ToFullPath(Path), Folders.VersionFolder, ref Relative, ref Absolute);
			return Relative != "" ? Relative : Absolute;
		}

		/// <summary>
		/// The text without surrounding blanks; a missing or blank text becomes "(none)".
		/// </summary>
		public static string NormalizeString(string Text)
		{
			Text = (Text == null) ? "" : Text.Trim();
			return Text != "" ? Text : "(none)";
		}

		/// <summary>
		/// Absolute is the file's full path; Relative is its path below ReferenceDirectory, or empty
		/// when the file is not below it.
		/// </summary>
		public static void ComputeRelativeAndAbsoluteFromReferenceDirectory(string File, string ReferenceDirectory, ref string Relative, ref string Absolute)
		{
			Absolute = Normalize(File);
			string Directory = Normalize(ReferenceDirectory).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
			Relative = Absolute.StartsWith(Directory, StringComparison.OrdinalIgnoreCase) ? Absolute.Substring(Directory.Length) : "";
		}

		/// <summary>
		/// The existing file that the relative path (taken from ReferenceDirectory) names, else the
		/// one that the absolute path names, else "".
		/// </summary>
		public static string WhatIsTheFile(string ReferenceDirectory, string Relative, string Absolute)
		{
			foreach (string File in new string[] { Relative != "" ? System.IO.Path.Combine(ReferenceDirectory, Relative) : "", Absolute })
			{
				if (File != "" && System.IO.File.Exists(Normalize(File)))
					return Normalize(File);
			}
			return "";
		}

		/// <summary>
		/// Compares the full paths as the studio's paths are meant, without regard to case or to
		/// the kind of separator.
		/// </summary>
		public static bool IsSamePath(string Path1, string Path2)
		{
			return string.Equals(Normalize(Path1), Normalize(Path2), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// True when the type is Container or derives from it.
		/// </summary>
		public static bool TypeContainsType(Type Container, Type Type)
		{
			return Container.IsAssignableFrom(Type);
		}

		/// <summary>
		/// The number with its decimal separator, '.' or ',', written as the current culture writes it.
		/// </summary>
		public static string DecimalsToLocalFormatProvider(string Number)
		{
			string Separator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
			return Number.Replace(".", Separator).Replace(",", Separator);
		}

		static string Normalize(string Path)
		{
			return System.IO.Path.GetFullPath(Path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
		}

		/// <summary>
		/// Hands the file or address to the desktop's opener (xdg-open); false when it can't be started.
		/// </summary>
		public static bool ShellExecute(IntPtr hWnd, string Verb, string File, string Parameters, string Directory, int ShowCommand)
		{
			try
			{
				System.Diagnostics.ProcessStartInfo Info = new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + File.Replace("\"", "\\\"") + "\"");
				Info.UseShellExecute = false;
				if (Directory != "")
					Info.WorkingDirectory = Directory;

				System.Diagnostics.Process.Start(Info);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
