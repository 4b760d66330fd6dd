/*
 * Writes Visual Studio project files and the solution file that lists them. A VisualDotNetProject
 * picks, by its project type, either a C++ XML layout that carries its format version or an
 * MSBuild C# layout. Both layouts go through one XmlWriter set up for tab indentation, CRLF line
 * ends and UTF-8 without a byte-order mark. VisualDotNetSolution reads each project's ProjectGuid,
 * TypeGuid, Platform and FileName to write the .sln lines. Because the GUID is drawn anew for
 * every project object, the .sln and a project file agree only when both are written from the same
 * instance. The two concrete project classes only fix the version string.
 */
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Belrivel.Compilers
{
	/// <summary>
	/// A Visual Studio .NET project: a Visual C++ project (.vcproj) in the format of its version,
	/// or, from 2005 on, a C# project (.csproj).
	/// </summary>
	public abstract class VisualDotNetProject : Project
	{
		/// <summary>
		/// Written only as the Version attribute of the C++ layout; the C# layout never reads it.
		/// </summary>
		readonly string FormatVersion;
		/// <summary>
		/// The "B" format gives a braced, hyphenated GUID, which is then upper-cased. It is used as
		/// ProjectGUID in the .vcproj, as ProjectGuid in the .csproj, and to key every
		/// configuration line of the solution.
		/// </summary>
		internal readonly string ProjectGuid = System.Guid.NewGuid().ToString("B").ToUpper();

		protected VisualDotNetProject(string Location, string Name, ProjectTypes Type, string FormatVersion) : base(Location, Name, Type)
		{
			this.FormatVersion = FormatVersion;
		}

		/// <summary>
		/// Only ConsoleCS and FormsCS take the C# path; every other type, MFC and ConsoleCLR
		/// included, is written as a C++ project.
		/// </summary>
		bool CSharp
		{
			get { return Type == ProjectTypes.ConsoleCS || Type == ProjectTypes.FormsCS; }
		}

		/// <summary>
		/// Uses the same test as Write, so the path a solution lists matches the layout actually
		/// written.
		/// </summary>
		public override string FileName
		{
			get { return Name + (CSharp ? ".csproj" : ".vcproj"); }
		}

		/// <summary>
		/// The kind of project, as a solution names it.
		/// </summary>
		internal string TypeGuid
		{
			get { return CSharp ? "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}" : "{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}"; }
		}

		/// <summary>
		/// The platform of its configurations.
		/// </summary>
		internal string Platform
		{
			// "Any CPU" with a space is the solution-side spelling; the .csproj conditions below
			// use "AnyCPU" without one, so the two strings are not interchangeable.
			get { return CSharp ? "Any CPU" : "Win32"; }
		}

		static XmlWriter CreateXml(string File)
		{
			XmlWriterSettings Settings = new XmlWriterSettings();
			Settings.Indent = true;
			Settings.IndentChars = "\t";
			Settings.NewLineChars = "\r\n";
			Settings.Encoding = new UTF8Encoding(false);
			return XmlWriter.Create(File, Settings);
		}

		/// <summary>
		/// NamesAndValues must alternate name and value. With an odd count, the last
		/// NamesAndValues[i + 1] is past the end and throws.
		/// </summary>
		static void WriteAttributes(XmlWriter w, params string[] NamesAndValues)
		{
			for (int i = 0; i < NamesAndValues.Length; i += 2)
				w.WriteAttributeString(NamesAndValues[i], NamesAndValues[i + 1]);
		}

		/// <summary>
		/// Disposing the writer at the end of the using block closes the XML document and the file.
		/// </summary>
		protected override void Write(string File)
		{
			using (XmlWriter w = CreateXml(File))
			{
				if (CSharp)
					WriteCSharp(w);
				else
					WriteVisualCPP(w);
			}
		}

		/// <summary>
		/// Writes Platforms, References, Configurations and Files in that order under one
		/// VisualStudioProject root. Each WriteStartElement is paired with a WriteEndElement, and
		/// the last one closes the root.
		/// </summary>
		void WriteVisualCPP(XmlWriter w)
		{
			bool MFC = Type == ProjectTypes.MFC;
			w.WriteStartElement("VisualStudioProject");
			// Keyword is MFCProj for MFC, ManagedCProj for ConsoleCLR, and Win32Proj for anything
			// else.
			WriteAttributes(w, "ProjectType", "Visual C++", "Version", FormatVersion, "Name", Name, "ProjectGUID", ProjectGuid, "RootNamespace", Name, "Keyword", MFC ? "MFCProj" : Type == ProjectTypes.ConsoleCLR ? "ManagedCProj" : "Win32Proj");
			w.WriteStartElement("Platforms");
			w.WriteStartElement("Platform");
			w.WriteAttributeString("Name", "Win32");
			w.WriteEndElement();
			w.WriteEndElement();
			w.WriteStartElement("References");
			foreach (AssemblyReference r in References)
			{
				w.WriteStartElement("AssemblyReference");
				WriteAttributes(w, "RelativePath", r.Path, "AssemblyName", r.FullName);
				w.WriteEndElement();
			}
			w.WriteEndElement();
			w.WriteStartElement("Configurations");
			foreach (Configuration c in Configurations)
			{
				w.WriteStartElement("Configuration");
				// Names take the form configuration plus "|Win32", e.g. "Release|Win32", matching
				// the ActiveCfg values the solution writes for a C++ project.
				WriteAttributes(w, "Name", c.Name + "|Win32", "OutputDirectory", "$(SolutionDir)$(ConfigurationName)", "IntermediateDirectory", "$(ConfigurationName)", "ConfigurationType", "1", "UseOfMFC", MFC ? "2" : "0", "CharacterSet", "2");
				// Written before the first Tool child starts, so it lands on the Configuration
				// element.
				if (Type == ProjectTypes.ConsoleCLR)
					w.WriteAttributeString("ManagedExtensions", "1");
				w.WriteStartElement("Tool");
				// For example, a Debug console project gets "WIN32;_DEBUG;_CONSOLE" and a release
				// MFC one gets "WIN32;NDEBUG;_WINDOWS". The using directories come from the
				// project-wide AssembliesSearchPath, not from the configuration.
				WriteAttributes(w, "Name", "VCCLCompilerTool", "Optimization", c.IsDebug ? "0" : "2", "AdditionalIncludeDirectories", Join(c.IncludeDirectories, "", "", ";"), "AdditionalUsingDirectories", Join(AssembliesSearchPath, "", "", ";"), "PreprocessorDefinitions", "WIN32;" + (c.IsDebug ? "_DEBUG;" : "NDEBUG;") + (MFC ? "_WINDOWS" : "_CONSOLE"), "RuntimeLibrary", c.IsDebug ? "3" : "2", "DebugInformationFormat", "3");
				w.WriteEndElement();
				w.WriteStartElement("Tool");
				WriteAttributes(w, "Name", "VCLinkerTool", "AdditionalDependencies", Join(c.LibrariesReferences, "", "", " "), "AdditionalLibraryDirectories", Join(c.LibsDirectories, "", "", ";"), "GenerateDebugInformation", "true", "SubSystem", MFC ? "2" : "1");
				w.WriteEndElement();
				w.WriteEndElement();
			}
			w.WriteEndElement();
			w.WriteStartElement("Files");
			foreach (FileReference f in SourceFilesReferences)
			{
				w.WriteStartElement("File");
				w.WriteAttributeString("RelativePath", ".\\" + f.RelativePath);
				// Only a file flagged this way gets a FileConfiguration per project configuration,
				// turning on UsePrecompiledHeader for that file alone; other files get a bare File
				// element.
				if (f.UsedForPrecompiedHeaders)
				{
					foreach (Configuration c in Configurations)
					{
						w.WriteStartElement("FileConfiguration");
						w.WriteAttributeString("Name", c.Name + "|Win32");
						w.WriteStartElement("Tool");
						WriteAttributes(w, "Name", "VCCLCompilerTool", "UsePrecompiledHeader", "1");
						w.WriteEndElement();
						w.WriteEndElement();
					}
				}
				w.WriteEndElement();
			}
			w.WriteEndElement();
			w.WriteEndElement();
		}

		/// <summary>
		/// The root carries the MSBuild namespace. Children are written with no namespace argument,
		/// so they stay in that default namespace.
		/// </summary>
		void WriteCSharp(XmlWriter w)
		{
			const string MSBuild = "http://schemas.microsoft.com/developer/msbuild/2003";
			w.WriteStartElement("Project", MSBuild);
			w.WriteAttributeString("DefaultTargets", "Build");
			w.WriteStartElement("PropertyGroup");
			w.WriteStartElement("Configuration");
			// These conditions apply only when no configuration or platform is set from outside.
			// The fallback is the literal "Debug", whether or not Configurations holds one of that
			// name.
			w.WriteAttributeString("Condition", " '$(Configuration)' == '' ");
			w.WriteString("Debug");
			w.WriteEndElement();
			w.WriteStartElement("Platform");
			w.WriteAttributeString("Condition", " '$(Platform)' == '' ");
			w.WriteString("AnyCPU");
			w.WriteEndElement();
			w.WriteElementString("ProjectGuid", ProjectGuid);
			w.WriteElementString("OutputType", Type == ProjectTypes.FormsCS ? "WinExe" : "Exe");
			w.WriteElementString("RootNamespace", Name);
			w.WriteElementString("AssemblyName", Name);
			w.WriteEndElement();
			foreach (Configuration c in Configurations)
			{
				w.WriteStartElement("PropertyGroup");
				// For c.Name "Release", the condition reads " '$(Configuration)|$(Platform)' ==
				// 'Release|AnyCPU' ", with output going to bin\Release\.
				w.WriteAttributeString("Condition", " '$(Configuration)|$(Platform)' == '" + c.Name + "|AnyCPU' ");
				w.WriteElementString("DebugSymbols", c.IsDebug ? "true" : "false");
				w.WriteElementString("Optimize", c.IsDebug ? "false" : "true");
				w.WriteElementString("OutputPath", "bin\\" + c.Name + "\\");
				w.WriteElementString("DefineConstants", c.IsDebug ? "DEBUG;TRACE" : "TRACE");
				w.WriteEndElement();
			}
			w.WriteStartElement("ItemGroup");
			// System is always referenced; FormsCS adds System.Drawing and System.Windows.Forms.
			ArrayList Framework = new ArrayList(new string[] { "System" });
			if (Type == ProjectTypes.FormsCS)
				Framework.AddRange(new string[] { "System.Drawing", "System.Windows.Forms" });
			foreach (string Assembly in Framework)
			{
				w.WriteStartElement("Reference");
				w.WriteAttributeString("Include", Assembly);
				w.WriteEndElement();
			}
			// User references are by full name, with SpecificVersion off and the stored path as
			// HintPath.
			foreach (AssemblyReference r in References)
			{
				w.WriteStartElement("Reference");
				w.WriteAttributeString("Include", r.FullName);
				w.WriteElementString("SpecificVersion", "False");
				w.WriteElementString("HintPath", r.Path);
				w.WriteEndElement();
			}
			w.WriteEndElement();
			w.WriteStartElement("ItemGroup");
			foreach (FileReference f in SourceFilesReferences)
			{
				// Only paths ending in ".cs" compile. The test is case-sensitive, so "Main.CS" or
				// "Form1.resx" becomes a None item.
				w.WriteStartElement(f.RelativePath.EndsWith(".cs") ? "Compile" : "None");
				w.WriteAttributeString("Include", f.RelativePath);
				w.WriteEndElement();
			}
			w.WriteEndElement();
			// The C# targets import comes after all property and item groups.
			w.WriteStartElement("Import");
			w.WriteAttributeString("Project", "$(MSBuildBinPath)\\Microsoft.CSharp.targets");
			w.WriteEndElement();
			w.WriteEndElement();
		}
	}

	/// <summary>
	/// A Visual Studio .NET 2003 Visual C++ project.
	/// </summary>
	public class VisualDotNet2003Project : VisualDotNetProject
	{
		/// <summary>
		/// A C# project type passed here is still written as a .csproj, because the choice of
		/// layout ignores the version.
		/// </summary>
		public VisualDotNet2003Project(string Location, string Name, ProjectTypes Type) : base(Location, Name, Type, "7.10")
		{
		}
	}

	/// <summary>
	/// A Visual Studio 2005 Visual C++ or C# project.
	/// </summary>
	public class VisualDotNet2005Project : VisualDotNetProject
	{
		public VisualDotNet2005Project(string Location, string Name, ProjectTypes Type) : base(Location, Name, Type, "8.00")
		{
		}
	}

	/// <summary>
	/// A Visual Studio .NET solution (.sln) of the 2003 or 2005 format, listing its projects, which
	/// stand in its folder, with their configurations.
	/// </summary>
	public class VisualDotNetSolution : Solution
	{
		/// <summary>
		/// Only 2003 is tested for. Any other value takes the 9.00 header and platform-qualified
		/// entries, and is printed in the "# Visual Studio" line.
		/// </summary>
		readonly int Year;

		public VisualDotNetSolution(string Location, string Name, int Year) : base(Location, Name)
		{
			this.Year = Year;
		}

		/// <summary>
		/// Project lines are written while configuration lines are gathered into two lists, which
		/// the Global section then prints. The foreach casts every entry of Projects to
		/// VisualDotNetProject, so any other Project subclass throws InvalidCastException.
		/// </summary>
		public override void Generate()
		{
			Directory.CreateDirectory(Location);
			using (StreamWriter w = Project.CreateText(Path.Combine(Location, Name + ".sln")))
			{
				if (Year == 2003)
					w.WriteLine("Microsoft Visual Studio Solution File, Format Version 8.00");
				else
				{
					w.WriteLine("Microsoft Visual Studio Solution File, Format Version 9.00");
					w.WriteLine("# Visual Studio " + Year);
				}
				ArrayList SolutionConfigurations = new ArrayList();
				ArrayList ProjectConfigurations = new ArrayList();
				foreach (VisualDotNetProject p in Projects)
				{
					w.WriteLine("Project(\"" + p.TypeGuid + "\") = \"" + p.Name + "\", \"" + p.FileName + "\", \"" + p.ProjectGuid + "\"");
					w.WriteLine("EndProject");
					foreach (Configuration c in p.Configurations)
					{
						// 2003 names a solution configuration alone; 2005 adds its platform.
						string Entry = Year == 2003 ? c.Name : c.Name + "|" + p.Platform;
						// Entries are kept once, in first-seen order. In 2005, a C++ and a C#
						// project each with Debug give "Debug|Win32" and "Debug|Any CPU"; in 2003
						// both give a single "Debug".
						if (!SolutionConfigurations.Contains(Entry))
							SolutionConfigurations.Add(Entry);
						// Not deduplicated: each project configuration adds two lines, e.g.
						// "{GUID}.Debug|Win32.ActiveCfg = Debug|Win32" and the matching Build.0.
						ProjectConfigurations.Add(p.ProjectGuid + "." + Entry + ".ActiveCfg = " + c.Name + "|" + p.Platform);
						ProjectConfigurations.Add(p.ProjectGuid + "." + Entry + ".Build.0 = " + c.Name + "|" + p.Platform);
					}
				}
				w.WriteLine("Global");
				w.WriteLine(Year == 2003 ? "\tGlobalSection(SolutionConfiguration) = preSolution" : "\tGlobalSection(SolutionConfigurationPlatforms) = preSolution");
				foreach (string Entry in SolutionConfigurations)
					w.WriteLine("\t\t" + Entry + " = " + Entry);
				w.WriteLine("\tEndGlobalSection");
				w.WriteLine(Year == 2003 ? "\tGlobalSection(ProjectConfiguration) = postSolution" : "\tGlobalSection(ProjectConfigurationPlatforms) = postSolution");
				foreach (string Line in ProjectConfigurations)
					w.WriteLine("\t\t" + Line);
				w.WriteLine("\tEndGlobalSection");
				w.WriteLine("EndGlobal");
			}
		}
	}
}
