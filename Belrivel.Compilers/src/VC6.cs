using System.IO;

namespace Belrivel.Compilers
{
	/// <summary>
	/// A Visual C++ 6.0 project (.dsp): a console or MFC application for Win32.
	/// </summary>
	public class VC6Project : Project
	{
		public VC6Project(string Location, string Name, ProjectTypes Type) : base(Location, Name, Type)
		{
		}

		public override string FileName
		{
			get { return Name + ".dsp"; }
		}

		string ConfigurationName(Configuration c)
		{
			return Name + " - Win32 " + c.Name;
		}

		protected override void Write(string File)
		{
			bool MFC = Type == ProjectTypes.MFC;
			using (StreamWriter w = CreateText(File))
			{
				w.WriteLine("# Microsoft Developer Studio Project File - Name=\"" + Name + "\" - Package Owner=<4>");
				w.WriteLine("# Microsoft Developer Studio Generated Build File, Format Version 6.00");
				w.WriteLine("# ** DO NOT EDIT **");
				w.WriteLine();
				w.WriteLine(MFC ? "# TARGTYPE \"Win32 (x86) Application\" 0x0101" : "# TARGTYPE \"Win32 (x86) Console Application\" 0x0103");
				w.WriteLine();
				w.WriteLine("CFG=" + ConfigurationName((Configuration)Configurations[0]));
				w.WriteLine();
				w.WriteLine("# Begin Project");
				w.WriteLine("CPP=cl.exe");
				w.WriteLine("RSC=rc.exe");
				string If = "!IF";
				foreach (Configuration c in Configurations)
				{
					w.WriteLine();
					w.WriteLine(If + "  \"$(CFG)\" == \"" + ConfigurationName(c) + "\"");
					w.WriteLine();
					w.WriteLine("# PROP Use_MFC " + (MFC ? "6" : "0"));
					w.WriteLine("# PROP Use_Debug_Libraries " + (c.IsDebug ? "1" : "0"));
					w.WriteLine("# PROP Output_Dir \"" + c.Name + "\"");
					w.WriteLine("# PROP Intermediate_Dir \"" + c.Name + "\"");
					w.WriteLine("# ADD CPP /nologo /W3 /GX " + (c.IsDebug ? "/MDd /Gm /ZI /Od /D \"_DEBUG\"" : "/MD /O2 /D \"NDEBUG\"") + Join(c.IncludeDirectories, " /I \"", "\"", "") + " /D \"WIN32\" /D \"_MBCS\"" + (MFC ? " /D \"_WINDOWS\" /D \"_AFXDLL\"" : " /D \"_CONSOLE\"") + " /FD /c");
					w.WriteLine("# ADD RSC /l 0x409 /d \"" + (c.IsDebug ? "_DEBUG" : "NDEBUG") + "\"" + (MFC ? " /d \"_AFXDLL\"" : ""));
					w.WriteLine("LINK32=link.exe");
					w.WriteLine("# ADD LINK32 " + Join(c.LibrariesReferences, "", " ", "") + "/nologo /subsystem:" + (MFC ? "windows" : "console") + (c.IsDebug ? " /debug" : "") + " /machine:I386" + Join(c.LibsDirectories, " /libpath:\"", "\"", ""));
					If = "!ELSEIF";
				}
				w.WriteLine();
				w.WriteLine("!ENDIF");
				w.WriteLine();
				w.WriteLine("# Begin Target");
				w.WriteLine();
				foreach (Configuration c in Configurations)
					w.WriteLine("# Name \"" + ConfigurationName(c) + "\"");
				foreach (FileReference f in SourceFilesReferences)
				{
					w.WriteLine("# Begin Source File");
					w.WriteLine();
					w.WriteLine("SOURCE=.\\" + f.RelativePath);
					w.WriteLine("# End Source File");
				}
				w.WriteLine("# End Target");
				w.WriteLine("# End Project");
			}
		}
	}

	/// <summary>
	/// A Visual C++ 6.0 workspace (.dsw) of projects that stand in its folder.
	/// </summary>
	public class VC6Solution : Solution
	{
		public VC6Solution(string Location, string Name) : base(Location, Name)
		{
		}

		static void WritePackage(StreamWriter w, int Number)
		{
			w.WriteLine();
			w.WriteLine("Package=<" + Number + ">");
			w.WriteLine("{{{");
			w.WriteLine("}}}");
		}

		public override void Generate()
		{
			const string Separator = "###############################################################################";
			Directory.CreateDirectory(Location);
			using (StreamWriter w = Project.CreateText(Path.Combine(Location, Name + ".dsw")))
			{
				w.WriteLine("Microsoft Developer Studio Workspace File, Format Version 6.00");
				w.WriteLine("# WARNING: DO NOT EDIT OR DELETE THIS WORKSPACE FILE!");
				foreach (Project p in Projects)
				{
					w.WriteLine();
					w.WriteLine(Separator);
					w.WriteLine();
					w.WriteLine("Project: \"" + p.Name + "\"=\".\\" + p.FileName + "\" - Package Owner=<4>");
					WritePackage(w, 5);
					WritePackage(w, 4);
				}
				w.WriteLine();
				w.WriteLine(Separator);
				w.WriteLine();
				w.WriteLine("Global:");
				WritePackage(w, 5);
				WritePackage(w, 3);
				w.WriteLine();
				w.WriteLine(Separator);
			}
		}
	}
}
