using System;
using System.Collections;
using System.IO;

using Belrivel.Static;

namespace Belrivel
{
	/// <summary>
	/// The studio's settings: current and recent projects, the project given on the command line,
	/// the documentation language and the debug console flag. They are kept in EditorConfig.xml in
	/// the version folder.
	/// </summary>
	public static class EditorConfig
	{
		public delegate void SimpleString(string s);

		/// <summary>
		/// Raised for each project that goes into the recent list, Read included.
		/// </summary>
		public static event SimpleString EventProjectAdded;
		public static event SimpleString EventProjectRemoved;

		public static string CurrentProject = "";
		public static string CommandLineProject = "";
		static Langage _ChoosenLanguage = Langage.EN;

		/// <summary>
		/// The documentation's language: French opens Belrivel_FR.htm, any other Belrivel.htm.
		/// </summary>
		public static Langage ChoosenLanguage
		{
			get { return _ChoosenLanguage; }
			set
			{
				_ChoosenLanguage = value;
				Files.DocumentationFile = (value == Langage.FR) ? "Belrivel_FR.htm" : "Belrivel.htm";
			}
		}

		static bool AllocConsole = false;
		static ArrayList LastOpenProjects = new ArrayList();

		static string FilePath
		{
			get { return Path.Combine(Folders.VersionFolder, "EditorConfig.xml"); }
		}

		static Hashtable ReadFile()
		{
			try
			{
				return Belrivel.XML.XML.ReadFromFile(FilePath, "EditorConfig");
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static bool ReadAllocConsole()
		{
			Hashtable Hash = ReadFile();
			AllocConsole = (Hash != null) && Hash.Contains("AllocConsole") && (bool)Hash["AllocConsole"];
			return AllocConsole;
		}

		/// <summary>
		/// Puts the project at the top of the recent list; an entry of the same path, in any case,
		/// is removed first.
		/// </summary>
		public static void AddLastOpenProject(string ProjectFullPath)
		{
			foreach (string s in LastOpenProjects)
			{
				if (s.ToLower() == ProjectFullPath.ToLower())
				{
					LastOpenProjects.Remove(s);
					if (EventProjectRemoved != null)
						EventProjectRemoved(s);
					break;
				}
			}

			LastOpenProjects.Insert(0, ProjectFullPath);
			if (EventProjectAdded != null)
				EventProjectAdded(ProjectFullPath);
		}

		public static void Save()
		{
			Hashtable Hash = new Hashtable();
			Hash["CurrentProject"] = CurrentProject;
			Hash["Language"] = ChoosenLanguage.ToString();
			Hash["AllocConsole"] = AllocConsole;
			Hash["LastOpenProjects"] = LastOpenProjects;

			Belrivel.XML.XML.SaveInFile(Hash, FilePath, "EditorConfig");
		}

		/// <summary>
		/// Reads the saved settings; the recent projects are added oldest first, so the newest ends
		/// at the top.
		/// </summary>
		public static void Read()
		{
			Hashtable Hash = ReadFile();
			if (Hash == null)
				return;

			CurrentProject = (string)Hash["CurrentProject"];
			ChoosenLanguage = (Langage)Enum.Parse(typeof(Langage), (string)Hash["Language"]);
			AllocConsole = (bool)Hash["AllocConsole"];

			ArrayList Projects = (ArrayList)Hash["LastOpenProjects"];
			for (int i = Projects.Count - 1; i >= 0; i--)
				AddLastOpenProject((string)Projects[i]);
		}
	}
}
