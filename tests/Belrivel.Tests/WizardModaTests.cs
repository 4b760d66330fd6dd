/*
 * Each test drives the studio's New from wizard path for one Moda template and then reads back
 * what it wrote. Generate gives every run a new, empty folder under the studio root. Its callback
 * pulls the closing message out of the dialog and closes that dialog. The tests then check the
 * solution, workspace and project files for fixed fragments. They also check that the generated
 * sources equal the template files in the Wizards folder. Solution checks first read the project's
 * GUID out of the project file, so they match whatever GUID the wizard produced.
 */
using System;
using System.IO;
using System.Reflection;
using Belrivel.Static;
using Xunit;

namespace Belrivel.Tests
{
	/// <summary>
	/// New from wizard > Application > Moda: the robot-program templates that the studio loads
	/// from its Wizards folder (WizardModa), each writing its project, its solution and its sources.
	/// </summary>
	[Collection("Studio")]
	public class WizardModaTests
	{
		/// <summary>
		/// One shared Studio; the "Studio" collection keeps xUnit from running these tests in
		/// parallel with others in that collection.
		/// </summary>
		readonly Studio S = Studio.Instance;

		/// <summary>
		/// Starts the template of that group on a new location and answers the message that ends
		/// it; gives the message and the folder that the files belong in.
		/// </summary>
		string Generate(string Group, string Template, string Name, bool SolutionFolder, out string Message)
		{
			// The "N" format is 32 hex digits without hyphens, so each call gets a folder like
			// modaXXXX… that no earlier run used.
			string Location = Path.Combine(S.Root, "moda" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Location);
			// Stays null if the wizard never shows a dialog, and Message is then null too.
			string Shown = null;
			// The group becomes a path under the wizard tree, e.g. "Application/Moda/Visual C++
			// 6.0".
			S.NewFromWizard("Application/Moda/" + Group, Template, Name, Location, SolutionFolder, d =>
			{
				// msgbox_text is a non-public instance field read by reflection; if the dialog
				// type has no such field, GetField returns null and this line throws, failing the
				// test.
				Shown = (string)d.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d);
				// Closing the dialog is what answers the message, so NewFromWizard can return.
				d.Close();
			});
			Message = Shown;
			// With a solution folder the files sit one level down, e.g. Location/Robot for Name
			// "Robot"; otherwise in Location itself.
			return SolutionFolder ? Path.Combine(Location, Name) : Location;
		}

		static string Template(string File)
		{
			// The expected text of a generated source is the raw template file, so an equality
			// check proves it was copied unchanged.
			return System.IO.File.ReadAllText(Path.Combine(Folders.WizardsFolder, "Files", "Moda", File));
		}

		[Fact]
		public void VisualCPP6ConsoleWritesItsWorkspaceProjectAndMainIntoTheSolutionFolder()
		{
			string Message;
			// True here, so Folder is Location/Robot.
			string Folder = Generate("Visual C++ 6.0", "Console C++ Application", "Robot", true, out Message);

			Assert.Equal("Operation 'Moda C++ application (.exe), Console design' success.", Message);
			Assert.Contains("Project: \"Robot\"=\".\\Robot.dsp\" - Package Owner=<4>", File.ReadAllText(Path.Combine(Folder, "Robot.dsw")));
			string Project = File.ReadAllText(Path.Combine(Folder, "Robot.dsp"));
			Assert.Contains("# TARGTYPE \"Win32 (x86) Console Application\" 0x0103", Project);
			Assert.Contains("!IF  \"$(CFG)\" == \"Robot - Win32 Release\"", Project);
			Assert.Contains("!ELSEIF  \"$(CFG)\" == \"Robot - Win32 Debug\"", Project);
			Assert.Contains("/I \"$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes\" /I \"$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes\"", Project);
			Assert.Contains("# ADD LINK32 modastdvc6d.lib xklibvc6d.lib wsock32.lib /nologo /subsystem:console /debug /machine:I386 /libpath:\"$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs\" /libpath:\"$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\"", Project);
			Assert.Contains("SOURCE=.\\Main.cpp", Project);
			Assert.Equal(Template("ModaVC6CPP.cpp"), File.ReadAllText(Path.Combine(Folder, "Main.cpp")));
		}

		[Fact]
		public void VisualDotNet2003MFCWritesItsSolutionProjectAndSourcesWithThePrecompiledHeader()
		{
			string Message;
			string Folder = Generate("Visual .Net 2003", "MFC C++ Application", "Arm", false, out Message);

			string Project = File.ReadAllText(Path.Combine(Folder, "Arm.vcproj"));
			// Group 1 is the text between the quotes of ProjectGUID; the solution must carry the
			// same value.
			string Guid = System.Text.RegularExpressions.Regex.Match(Project, "ProjectGUID=\"([^\"]+)\"").Groups[1].Value;
			string Solution = File.ReadAllText(Path.Combine(Folder, "Arm.sln"));
			// The first GUID in the Project line is a fixed project-type GUID; the third field
			// must be the one just read from Arm.vcproj.
			Assert.StartsWith("Microsoft Visual Studio Solution File, Format Version 8.00\r\nProject(\"{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}\") = \"Arm\", \"Arm.vcproj\", \"" + Guid + "\"", Solution);
			Assert.Contains(Guid + ".Debug.ActiveCfg = Debug|Win32", Solution);
			Assert.Contains("Version=\"7.10\"", Project);
			Assert.Contains("Keyword=\"MFCProj\"", Project);
			Assert.Contains("<Configuration Name=\"Release|Win32\"", Project);
			Assert.Contains("AdditionalDependencies=\"modastdvc2003d.lib xklibvc2003d.lib\" AdditionalLibraryDirectories=\"$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs;$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\"", Project);
			Assert.Contains("AdditionalIncludeDirectories=\"$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes;$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes\"", Project);
			// A regex, so the elements may be split by any whitespace or line breaks; the pipe is
			// escaped because it would otherwise mean alternation.
			Assert.Matches("<File RelativePath=\".\\\\stdafx.cpp\">\\s*<FileConfiguration Name=\"Release\\|Win32\">\\s*<Tool Name=\"VCCLCompilerTool\" UsePrecompiledHeader=\"1\" />", Project);
			Assert.Contains("<File RelativePath=\".\\res\\ModaMFC.ico\" />", Project);
			Assert.Equal(Template("Moda2003MFC/stdafx.h"), File.ReadAllText(Path.Combine(Folder, "stdafx.h")));
			Assert.Equal(Template("Moda2005MFC/ModaMFCDlg.cpp"), File.ReadAllText(Path.Combine(Folder, "ModaMFCDlg.cpp")));
			// The icon is a binary file, so only its presence under res is checked.
			Assert.True(File.Exists(Path.Combine(Folder, "res", "ModaMFC.ico")));
		}

		[Fact]
		public void VisualDotNet2005CSharpAndCLRConsolesReferenceTheModaAssemblies()
		{
			string Message;
			string Folder = Generate("Visual .Net 2005", "Console C# Application", "Walker", false, out Message);
			string Project = File.ReadAllText(Path.Combine(Folder, "Walker.csproj"));
			// In a .csproj the GUID is an element's text, not an attribute, hence a different
			// pattern from the vcproj tests.
			string Guid = System.Text.RegularExpressions.Regex.Match(Project, "<ProjectGuid>([^<]+)</ProjectGuid>").Groups[1].Value;
			string Solution = File.ReadAllText(Path.Combine(Folder, "Walker.sln"));
			Assert.StartsWith("Microsoft Visual Studio Solution File, Format Version 9.00\r\n# Visual Studio 2005\r\nProject(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Walker\", \"Walker.csproj\", \"" + Guid + "\"", Solution);
			Assert.Contains("\t\tDebug|Any CPU = Debug|Any CPU", Solution);
			Assert.Contains(Guid + ".Release|Any CPU.Build.0 = Release|Any CPU", Solution);
			Assert.Contains("<OutputType>Exe</OutputType>", Project);
			Assert.Contains("<Reference Include=\"Belrivel.Moda, Version=2.0.0.0, processorArchitecture=MSIL\">", Project);
			Assert.Contains("<HintPath>$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\\Belrivel.Commons.dll</HintPath>", Project);
			Assert.Contains("<Compile Include=\"Main.cs\" />", Project);
			Assert.Contains("<Compile Include=\"AssemblyInfo.cs\" />", Project);
			Assert.Equal(Template("Moda2005CS.cs"), File.ReadAllText(Path.Combine(Folder, "Main.cs")));

			// Same name, but Generate makes a fresh location, so these files cannot mix with the
			// C# ones.
			Folder = Generate("Visual .Net 2005", "Console CLR C++ Application", "Walker", false, out Message);
			Project = File.ReadAllText(Path.Combine(Folder, "Walker.vcproj"));
			Assert.Contains("Version=\"8.00\"", Project);
			Assert.Contains("<AssemblyReference RelativePath=\"$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\\Belrivel.Moda.dll\" AssemblyName=\"Belrivel.Moda, Version=2.0.0.0, processorArchitecture=MSIL\" />", Project);
			Assert.Contains("ManagedExtensions=\"1\"", Project);
			Assert.Contains("AdditionalUsingDirectories=\"$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs\"", Project);
			Assert.Contains("AdditionalDependencies=\"modastd.lib xklib.lib wsock32.lib\"", Project);
			Assert.Contains("<File RelativePath=\".\\AssemblyInfo.cpp\" />", Project);
			Assert.Equal(Template("Moda2005CPPManaged.cpp"), File.ReadAllText(Path.Combine(Folder, "Main.cpp")));
		}

		[Fact]
		public void ConsoleCSaysItIsNotImplementedAndWritesNothing()
		{
			string Message;
			// False, so Folder is the freshly created location, empty before the call.
			string Folder = Generate("Visual C++ 6.0", "Console C Application", "Robot", false, out Message);
			Assert.StartsWith("Not yet implemented", Message);
			// Nothing, not even a subfolder, may be left behind when the template refuses to run.
			Assert.Empty(Directory.GetFileSystemEntries(Folder));
		}
	}
}
