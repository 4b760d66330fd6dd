using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Belrivel.IHM;
using Belrivel.Log;
using Belrivel.Static;
using GenericDevicesTools;
using Xunit;

namespace Belrivel.Tests
{
	/// <summary>
	/// The studio as Form1 builds it once the licence check has let it start: a temporary install
	/// tree, the frame and panels of OnLoad, then OnFirstShown. All its work runs on one UI thread.
	/// </summary>
	public class Studio
	{
		static Studio _Instance;

		/// <summary>
		/// Made on first use, outside the type's initializer, which the UI thread would wait on.
		/// </summary>
		public static Studio Instance
		{
			get
			{
				lock (typeof(StudioTests))
				{
					if (_Instance == null)
						_Instance = new Studio();
					return _Instance;
				}
			}
		}

		public readonly string Root = Path.Combine(Path.GetTempPath(), "studio" + Guid.NewGuid().ToString("N"));
		public readonly string CommandLineProject;
		public readonly string Recorded;
		public string StartupProject;
		public string[] StartupRecentProjects;
		public Form1 Form;
		readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

		Studio()
		{
			Belrivel.Static.Tools.StartupStatics(Root);
			foreach (string f in new[] { Folders.BinFolder, Folders.DevicesCoreFolder, Folders.DevicesPluginsFolder, Path.Combine(Folders.WizardsFolder, "Sub"), Folders.CompatibilityPluginsFolder, Folders.DocumentationFolder })
				Directory.CreateDirectory(f);
			string TestBin = Path.GetDirectoryName(new Uri(typeof(Studio).Assembly.CodeBase).LocalPath);
			string Out = Path.Combine(TestBin, "..", "..", "..", "out");

			// The built bin (the studio, its libraries and the plug-ins that it loads by name) and help files.
			foreach (string Folder in new[] { "bin", "Documentation" })
			{
				foreach (string f in Directory.GetFiles(Path.Combine(Out, Folder)))
					File.Copy(f, Path.Combine(Folders.VersionFolder, Folder, Path.GetFileName(f)));
			}

			// Plug-ins: a wizard in a subfolder of Wizards, and in Devices/Core one plug-in that loads,
			// one named in IgnoreList.txt and a leftover *.mtemp.dll.
			Plugin(Path.Combine(Folders.WizardsFolder, "Sub", "TestWizard.dll"), "wizard");
			Plugin(Path.Combine(Folders.DevicesCoreFolder, "TestDevice.dll"), "device");
			Plugin(Path.Combine(Folders.DevicesCoreFolder, "Ignored.dll"), "ignored");
			Plugin(Path.Combine(Folders.DevicesCoreFolder, "Old.mtemp.dll"), "temporary");
			File.WriteAllText(Path.Combine(Folders.DevicesCoreFolder, "IgnoreList.txt"), "Ignored.dll\r\n");

			// The device, wizard and compatibility plug-ins where the build installs them, and a few devices.
			foreach (string[] Folder in new[] { new[] { "Devices/Core", Folders.DevicesCoreFolder }, new[] { "Devices/Plugins", Folders.DevicesPluginsFolder }, new[] { "Wizards", Folders.WizardsFolder }, new[] { "Compatibility", Folders.CompatibilityPluginsFolder } })
			{
				foreach (string f in Directory.GetFiles(Path.Combine(Out, Folder[0]), "*.dll"))
					File.Copy(f, Path.Combine(Folder[1], Path.GetFileName(f)));
			}
			// The wizards' template files.
			foreach (string f in Directory.GetFiles(Path.Combine(Out, "Wizards", "Files"), "*", SearchOption.AllDirectories))
			{
				string To = Path.Combine(Folders.WizardsFolder, f.Substring(Path.Combine(Out, "Wizards").Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(To));
				File.Copy(f, To);
			}
			Device(new GenericDeviceMotorIniFileConfig { MaxRotationalSpeed = 100 }, "GenericMotorDevice.dll", "genericmotor", "M1", "A");
			Device(new GenericDeviceMotorIniFileConfig { MaxRotationalSpeed = 200 }, "GenericMotorDevice.dll", "genericmotor", "M1", "B");
			Device(new GenericDeviceMotorIniFileConfig { MaxRotationalSpeed = 300 }, "GenericMotorDevice.dll", "genericmotor", "M2", "C");
			Device(new GenericDeviceServoMotorIniFileConfig { MaxSpeed = 90, MaxTorque = 2, ContinuousRotationEnabled = true }, "GenericServoDevice.dll", "genericservomotor", "S1", "S");
			Device(new GenericDeviceDistanceIniFileConfig { Length = 1.5 }, "GenericDistanceDevice.dll", "genericdistance", "D1", "D");
			Device(new GenericDeviceEmitterReceiverWithIPAddrIniFileConfig { NetworkName = "net", IPAddr = "10.0.0.7", LimitRangeToZoneLength = true }, "GenericEmitterReceiverDevice.dll", "emitterreceiverradio", "R1", "R");
			Device(new GenericDeviceEmitterReceiverIniFileConfig(), "GenericEmitterReceiverDevice.dll", "emitterreceiverlight", "L1", "L");

			// A recorder in place of the desktop's opener.
			Recorded = Path.Combine(Root, "recorded.txt");
			string Recorder = Path.Combine(Root, "recorder.exe");
			Compile(Recorder, "class P { static void Main(string[] a) { System.IO.File.AppendAllText(@\"" + Recorded + "\", string.Join(\" \", a) + \"\\n\"); } }", true);
			string Opener = Path.Combine(Root, "xdg-open");
			File.WriteAllText(Opener, "#!/bin/sh\nexec mono " + Recorder + " \"$@\"\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Opener).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", Root + ":" + Environment.GetEnvironmentVariable("PATH"));
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Opener);

			// The saved configuration names two recent projects; the command line names a third.
			File.WriteAllText(Path.Combine(Folders.VersionFolder, "EditorConfig.xml"), "<document type=\"EditorConfig\"><item key=\"CurrentProject\" type=\"System.String\"></item><item key=\"Language\" type=\"System.String\">EN</item><item key=\"AllocConsole\" type=\"System.Boolean\">False</item><item key=\"LastOpenProjects\" type=\"System.Collections.ArrayList\"><item type=\"System.String\">/new.mdsp</item><item type=\"System.String\">/old.mdsp</item></item></document>");
			CommandLineProject = Path.Combine(Root, "start.mdsp");
			new Belrivel.Project.Project(null).SaveProjectAs(CommandLineProject);
			EditorConfig.CommandLineProject = CommandLineProject;

			Thread Ui = new Thread(() => { foreach (Action a in Work.GetConsumingEnumerable()) a(); });
			Ui.IsBackground = true;
			Ui.SetApartmentState(ApartmentState.STA);
			Ui.Start();

			Do(() =>
			{
				Form = new Form1();
				ActiveIHMParts Parts = new ActiveIHMParts();
				Parts.ActiveIHMPartActived += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), Form, "IHMActiveParts_ActiveIHMPartActived");
				Parts.NoActiveIHMPart += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), Form, "IHMActiveParts_NoActiveIHMPart");
				Set("IHMActiveParts", Parts);
				Manager IHMManager = new Manager(Get<Crownwood.DotNetMagic.Controls.TabControl>("DocumentsTab"), Get<MenuStrip>("menuControl1"), Get<StatusStrip>("statusStripStatus"), Get<ToolStripContainer>("toolStripContainer1"), Get<ToolStripContainer>("toolStripContainer1").ContentPanel, Get<Crownwood.DotNetMagic.Controls.TabControl>("DocumentsTab"));
				Set("IHMManager", IHMManager);
				DockingPanel Output = new DockingPanel(IHMManager, "Output", "output", Crownwood.DotNetMagic.Docking.State.DockBottom);
				new DockingPanel(Output, "Messages", "messages");
				Set("LogOutput", Logs.NewLog(Logs.ClassOutputs));
				Set("LogMessages", Logs.NewLog(Logs.ClassMessages));
				Belrivel.CStoCPP3D.Engine Engine = new Belrivel.CStoCPP3D.Engine();
				string Error = "";
				Set("Engine", Engine);
				Set("RenderHandle", Engine.Startup(ref Error));
				Call("OnFirstShown", null, EventArgs.Empty);
				StartupProject = ProjectPath;
				StartupRecentProjects = RecentProjects();
			});
		}

		static void Compile(string Output, string Source, bool Exe)
		{
			CompilerParameters p = new CompilerParameters(new[] { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", typeof(Belrivel.PluginAutoSettings.AutoSettings).Assembly.Location }, Output);
			p.GenerateExecutable = Exe;
			CompilerResults r = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(p, Source);
			if (r.Errors.HasErrors)
				throw new Exception(r.Errors[0].ToString());
		}

		/// <summary>
		/// A device of Acme, described in the folder of its plug-in.
		/// </summary>
		static void Device(GenericDeviceIniFileConfig Config, string Assembly, string Category, string Family, string Model)
		{
			Config.SettingsAssemblyFile = Assembly;
			Config.SettingsAssemblyGenericDeviceCategory = Category;
			Config.Manufacturer = "Acme";
			Config.ManufacturerFamily = Family;
			Config.ManufacturerModel = Model;
			Config.SaveInFile(Path.Combine(Category.StartsWith("generic") ? Folders.DevicesCoreFolder : Folders.DevicesPluginsFolder, Assembly + "-" + Model + ".ini"));
		}

		/// <summary>
		/// A plug-in of that service whose entry class is not public; as a wizard it offers the
		/// template Tests;Sub/Template, which writes Location/Name.txt.
		/// </summary>
		static void Plugin(string File, string Service)
		{
			Compile(File, @"using System.Collections; using Belrivel.PluginAutoSettings;
class Instance {
	static object CreateInstance(ulong r, ulong n) { return new Wizard(); }
	static string GetClass() { return STDClasses.ClassConfigurablePlugin; }
	static string GetClassService() { return """ + Service + @"""; }
}
public class Wizard : WizardAutoSettings {
	ArrayList Categories = new ArrayList();
	public override void OnLoad() {
		WizardAutoSettingsCategory c = new WizardAutoSettingsCategory(this, ""Template"", ""A template"", ""Tests;Sub"", (System.Drawing.Image)null);
		c.NameRequired = c.LocationRequired = c.CreatesolutionDirectoryEnabled = true;
		Categories.Add(c);
	}
	public override ArrayList GetCategories() { return Categories; }
	public override bool ChooseCategory(AutoSettingsCategory c, AutoSettingsCategoryStartupParameters p) {
		WizardCategoryStartupParameters w = (WizardCategoryStartupParameters)p;
		System.IO.File.WriteAllText(System.IO.Path.Combine(w.Location, w.Name + "".txt""), w.CreateSolutionDirectory.ToString());
		return true;
	}
	public override System.Windows.Forms.UserControl GetSettingsUC() { return null; }
}", false);
		}

		/// <summary>
		/// Runs the action on the studio's UI thread and waits for it.
		/// </summary>
		public void Do(Action Action)
		{
			Exception Failure = null;
			using (ManualResetEventSlim Done = new ManualResetEventSlim())
			{
				Work.Add(() =>
				{
					try { Action(); }
					catch (Exception e) { Failure = e; }
					Done.Set();
				});
				Done.Wait();
			}
			if (Failure != null)
				throw new Exception("On the UI thread: " + Failure.Message, Failure);
		}

		/// <summary>
		/// Once the next dialog is up (the last one opened), hands it to Answer (on the UI thread, inside its modal loop).
		/// Disposing the timer given back stops waiting.
		/// </summary>
		public System.Windows.Forms.Timer WhenDialog(Action<Form> Answer)
		{
			System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer();
			Timer.Interval = 200;
			Timer.Tick += (s, e) =>
			{
				Form Last = null;
				foreach (Form f in Application.OpenForms)
				{
					if (f != Form && f.Visible)
						Last = f;
				}
				if (Last != null)
				{
					Timer.Stop();
					Answer(Last);
				}
			};
			Timer.Start();
			return Timer;
		}

		/// <summary>
		/// Answers a file dialog with that file; Then, if given, runs just before.
		/// </summary>
		public System.Windows.Forms.Timer WhenFileDialog(string FileName, Action Then = null)
		{
			return WhenDialog(f =>
			{
				foreach (ComboBox c in Find<ComboBox>(f))
				{
					if (c.DropDownStyle == ComboBoxStyle.DropDown)
						c.Text = FileName;
				}
				if (Then != null)
					Then();
				((Button)f.AcceptButton).PerformClick();
			});
		}

		/// <summary>
		/// File > New from wizard on the template at that path of the tree ("Tests/Sub"); Then, if
		/// given, answers the dialog that the template opens.
		/// </summary>
		public void NewFromWizard(string TreePath, string Template, string Name, string Location, bool SolutionFolder, Action<Form> Then)
		{
			Do(() => WhenDialog(d =>
			{
				Func<string, object> Field = n => typeof(DialogWizard).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d);
				TreeNodeCollection Nodes = ((TreeView)Field("WizardTypes")).Nodes;
				TreeNode Node = null;
				foreach (string Part in TreePath.Split('/'))
				{
					foreach (TreeNode n in Nodes)
					{
						if (n.Text == Part)
							Node = n;
					}
					Nodes = Node.Nodes;
				}
				((TreeView)Field("WizardTypes")).SelectedNode = Node;
				foreach (ListViewItem i in ((ListView)Field("WizardTemplates")).Items)
					i.Selected = i.Text == Template;
				((TextBox)Field("TemplateName")).Text = Name;
				((TextBox)Field("TemplateLocation")).Text = Location;
				((CheckBox)Field("checkBoxCreateDirectoryForSolution")).Checked = SolutionFolder;
				if (Then != null)
					WhenDialog(Then);
				((Button)Field("OK")).PerformClick();
			}));
			Command("CommandNewFromWizard");
		}

		public static ArrayList Find<T>(Control Parent)
		{
			ArrayList Found = new ArrayList();
			foreach (Control c in Parent.Controls)
			{
				if (c is T)
					Found.Add(c);
				Found.AddRange(Find<T>(c));
			}
			return Found;
		}

		public T Get<T>(string Field)
		{
			return (T)typeof(Form1).GetField(Field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
		}

		void Set(string Field, object Value)
		{
			typeof(Form1).GetField(Field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, Value);
		}

		public object Call(string Method, params object[] Arguments)
		{
			return typeof(Form1).GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, Arguments);
		}

		/// <summary>
		/// Runs the command as a click on it would, answering its dialog if it opens one.
		/// </summary>
		public void Command(string Field)
		{
			Do(() => Form.OnCommandClick(Get<Belrivel.IHM.Command>(Field)));
		}

		public string ProjectPath
		{
			get
			{
				Belrivel.Project.Project p = Get<Belrivel.Project.Project>("Project");
				return p == null ? null : p.ProjectFilePath;
			}
		}

		public string[] RecentProjects()
		{
			ArrayList l = new ArrayList();
			foreach (ToolStripItem i in Get<ToolStripMenuItem>("menuFileRecentProjects").DropDownItems)
				l.Add(i.Text);
			return (string[])l.ToArray(typeof(string));
		}
	}

	[Collection("Studio")]
	public class StudioTests
	{
		readonly Studio S = Studio.Instance;

		string NewProjectFile()
		{
			string f = Path.Combine(S.Root, Guid.NewGuid().ToString("N") + ".mdsp");
			new Belrivel.Project.Project(null).SaveProjectAs(f);
			return f;
		}

		string[] WaitRecorded(int Lines)
		{
			for (int i = 0; i < 100 && (!File.Exists(S.Recorded) || File.ReadAllLines(S.Recorded).Length < Lines); i++)
				Thread.Sleep(100);
			return File.ReadAllLines(S.Recorded);
		}

		/// <summary>
		/// Runs the command and gives the file or address that it handed to the desktop's opener.
		/// </summary>
		string Opened(string Command)
		{
			int Before = File.Exists(S.Recorded) ? File.ReadAllLines(S.Recorded).Length : 0;
			S.Command(Command);
			return WaitRecorded(Before + 1)[Before];
		}

		class TestDocument : Document
		{
			public int Saves;
			public bool Disposed;
			public TestDocument() : base("Doc", "") { }
			public override Control DoOpen() { return new Panel(); }
			public override void DoClose() { }
			public override void DoSave() { Saves++; }
			public override bool DoAcceptClose() { return true; }
			public override void DoDispose() { Disposed = true; }
			public override void OnCommandClick(Belrivel.IHM.Command Command) { DoSave(); }
		}

		[Fact]
		public void PluginsLoadFromTheFoldersAndAreQueriedByClassAndService()
		{
			Func<string, string> Loaded = Service =>
			{
				ArrayList Names = new ArrayList();
				foreach (Belrivel.Loader.Plugin p in Belrivel.Loader.Loader.QueryPlugins("configurable-plugin", Service))
					Names.Add(Path.GetFileName(p.GetAssemblyFilePath()));
				Names.Sort();
				return string.Join(" ", (string[])Names.ToArray(typeof(string)));
			};
			Assert.Equal("TestWizard.dll WizardGenericDevices.dll WizardModa.dll", Loaded("wizard"));
			Assert.Equal("GenericDistanceDevice.dll GenericMotorDevice.dll GenericServoDevice.dll TestDevice.dll", Loaded("device"));
			Assert.Equal("GenericEmitterReceiverDevice.dll", Loaded("externalplugindevice"));
			Assert.Empty(Belrivel.Loader.Loader.QueryPlugins("configurable-plugin", "ignored"));
			Assert.Empty(Belrivel.Loader.Loader.QueryPlugins("configurable-plugin", "temporary"));
			Assert.False(File.Exists(Path.Combine(Folders.DevicesCoreFolder, "Old.mtemp.dll")));
		}

		[Fact]
		public void StartupOpensTheCommandLineProjectAndReadsTheRecentList()
		{
			Assert.Equal(S.CommandLineProject, S.StartupProject);
			Assert.Equal(new[] { S.CommandLineProject, "/new.mdsp", "/old.mdsp" }, S.StartupRecentProjects);
		}

		[Fact]
		public void NewProjectCreatesTheFileAndMakesItCurrentAndMostRecent()
		{
			string f = Path.Combine(S.Root, Guid.NewGuid().ToString("N") + ".mdsp");
			S.Do(() => S.WhenFileDialog(f));
			S.Command("CommandNewProject");

			Assert.True(File.Exists(f));
			Assert.Equal(f, S.ProjectPath);
			Assert.Equal(f, EditorConfig.CurrentProject);
			Assert.Equal(f, S.RecentProjects()[0]);
		}

		[Fact]
		public void OpenProjectReadsTheFileBackAndRefusesOneThatIsNotAProject()
		{
			string f = NewProjectFile();
			S.Do(() => S.WhenFileDialog(f));
			S.Command("CommandOpenProject");
			Assert.Equal(f, S.ProjectPath);
			Assert.Equal(f, EditorConfig.CurrentProject);

			// Another document type of the studio's form, then a file that is not of that form.
			string Other = Path.Combine(S.Root, "other.mdsp");
			foreach (string Content in new[] { File.ReadAllText(f).Replace("ProjectDocument", "MaterialDocument"), "not a project" })
			{
				S.Do(() => S.Call("OpenProject", f));
				File.WriteAllText(Other, Content);
				S.Do(() => S.WhenFileDialog(Other));
				S.Command("CommandOpenProject");
				Assert.Null(S.ProjectPath);
				Assert.Equal("", EditorConfig.CurrentProject);
			}
		}

		[Fact]
		public void RecentProjectGoesToTheTopOnceAndOpensFromItsMenuItem()
		{
			string a = NewProjectFile(), b = NewProjectFile();
			S.Do(() => { S.Call("OpenProject", a); S.Call("OpenProject", b); });
			Assert.Equal(new[] { b, a }, new[] { S.RecentProjects()[0], S.RecentProjects()[1] });

			S.Do(() => S.Get<ToolStripMenuItem>("menuFileRecentProjects").DropDownItems[1].PerformClick());
			Assert.Equal(a, S.ProjectPath);
			Assert.Equal(new[] { a, b }, new[] { S.RecentProjects()[0], S.RecentProjects()[1] });
			Assert.Single(Array.FindAll(S.RecentProjects(), p => p == a));
		}

		[Fact]
		public void SaveAsWritesTheProjectWhenNoDocumentIsActiveSaveGoesToTheActiveDocumentAndSaveAllWritesBoth()
		{
			string a = NewProjectFile(), b = Path.Combine(S.Root, Guid.NewGuid().ToString("N") + ".mdsp");
			string Title = null;
			S.Do(() =>
			{
				S.Call("OpenProject", a);
				using (S.WhenFileDialog(b))
					S.Get<Belrivel.IHM.Command>("CommandSaveAs").CreateMenuItem().PerformClick();
				Title = S.Form.Text;
			});
			Assert.True(File.Exists(b));
			Assert.Equal(b, S.ProjectPath);
			Assert.Equal(b, EditorConfig.CurrentProject);
			Assert.Equal(b, S.RecentProjects()[0]);
			Assert.StartsWith(Path.GetFileNameWithoutExtension(b) + " - ", Title);

			TestDocument Doc = new TestDocument();
			S.Do(() => Documents.DisplayDocument(Doc));
			S.Do(() => S.Get<Belrivel.IHM.Command>("CommandSave").CreateMenuItem().PerformClick());
			Assert.Equal(1, Doc.Saves);

			File.Delete(b);
			S.Command("CommandSaveAll");
			Assert.True(File.Exists(b));
			Assert.Equal(2, Doc.Saves);
			Hashtable Config = Belrivel.XML.XML.ReadFromFile(Path.Combine(Folders.VersionFolder, "EditorConfig.xml"), "EditorConfig");
			Assert.Equal(b, Config["CurrentProject"]);
			Assert.Equal(b, ((ArrayList)Config["LastOpenProjects"])[0]);
			S.Do(() => Documents.DisposeAllDocuments());

			S.Command("CommandCloseProject");
			Assert.False(S.Get<Belrivel.IHM.Command>("CommandSaveAs").CreateMenuItem().Enabled);
		}

		[Fact]
		public void CloseDocumentAndCloseProjectReleaseThem()
		{
			TestDocument Doc = new TestDocument();
			S.Do(() => { S.Call("OpenProject", NewProjectFile()); Documents.DisplayDocument(Doc); });
			S.Command("CommandCloseDocument");
			Assert.True(Doc.Disposed);
			Assert.Empty(Documents.DocumentsAssociations);

			S.Command("CommandCloseProject");
			Assert.Null(S.ProjectPath);
			Assert.Equal("", EditorConfig.CurrentProject);
		}

		/// <summary>
		/// Help > Choose Language, answered with the language of that index (Français, English).
		/// </summary>
		void ChooseLanguage(int Index)
		{
			S.Do(() => S.WhenDialog(d =>
			{
				ComboBox c = (ComboBox)Studio.Find<ComboBox>(d)[0];
				c.SelectedIndex = Index;
				((Button)d.AcceptButton).PerformClick();
			}));
			S.Command("CommandHelpLanguage");
		}

		[Fact]
		public void ChosenLanguageIsSavedShownAgainAndPicksTheHelpFile()
		{
			string Config = Path.Combine(Folders.VersionFolder, "EditorConfig.xml");
			string French = Path.Combine(Folders.DocumentationFolder, "Belrivel_FR.htm"), English = Path.Combine(Folders.DocumentationFolder, "Belrivel.htm");
			ChooseLanguage(0);
			Assert.Equal(Langage.FR, EditorConfig.ChoosenLanguage);
			Assert.Equal("FR", Belrivel.XML.XML.ReadFromFile(Config, "EditorConfig")["Language"]);
			Assert.Equal(French, Opened("CommandHelpTOC"));

			string Shown = null;
			S.Do(() => S.WhenDialog(d =>
			{
				Shown = ((ComboBox)Studio.Find<ComboBox>(d)[0]).SelectedItem.ToString();
				d.Close();
			}));
			S.Command("CommandHelpLanguage");
			Assert.Equal("Fran\u00e7ais", Shown);

			ChooseLanguage(1);
			Assert.Equal(English, Opened("CommandHelpTOC"));

			// The stored choice, as the next start reads it.
			File.WriteAllText(Config, File.ReadAllText(Config).Replace(">EN<", ">FR<"));
			S.Do(() => EditorConfig.Read());
			Assert.Equal(French, Opened("CommandHelpTOC"));
			Assert.True(File.Exists(French) && File.Exists(English));
		}

		[Fact]
		public void NewFromWizardListsTheCategoriesAsATreeAndStartsTheChosenTemplate()
		{
			string Location = Path.Combine(S.Root, "wizard" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Location);
			S.NewFromWizard("Tests/Sub", "Template", "Robot", Location, true, null);
			Assert.Equal("True", File.ReadAllText(Path.Combine(Location, "Robot.txt")));
		}

		[Fact]
		public void SupportAndForumHandOnTheirAddress()
		{
			Assert.StartsWith("mailto:support@vendor.example?subject=Help requested&body=" + new Belrivel.CommonsManaged.Version().CommercialName, Opened("CommandContactSupport"));
			Assert.StartsWith("http://forum.vendor.example", Opened("CommandGoForum"));
		}

		/// <summary>
		/// Help > Licences Manager starts the studio of bin with /li, which runs the licence install
		/// (refused by the stand-in) to its end.
		/// </summary>
		[Fact]
		public void LicencesManagerStartsTheStudioThatRunsTheLicenceInstallToItsEnd()
		{
			S.Command("CommandLicenceManager");
			System.Diagnostics.Process Started = null;
			for (int i = 0; i < 50 && Started == null; i++)
			{
				foreach (string d in Directory.GetDirectories("/proc"))
				{
					try
					{
						if (File.ReadAllText(Path.Combine(d, "cmdline")).EndsWith("Belrivel.exe\0/li\0"))
							Started = System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(d)));
					}
					catch (Exception)
					{
					}
				}
			}
			Assert.NotNull(Started);
			Assert.True(Started.WaitForExit(30000));
			Assert.Equal(0, Started.ExitCode);
		}

		[Fact]
		public void AboutShowsTheVersion()
		{
			string Shown = null;
			S.Do(() => S.WhenDialog(d =>
			{
				Shown = ((Label)Studio.Find<Label>(d)[0]).Text;
				d.Close();
			}));
			S.Command("CommandAbout");
			Assert.Contains(new Belrivel.CommonsManaged.Version().VersionString, Shown);
		}
	}

	/// <summary>
	/// In the studio's collection, so that no dialog of the other tests takes the focus meanwhile.
	/// </summary>
	[Collection("Studio")]
	public class StudioStartTests
	{
		static string Run(string File, string Arguments)
		{
			System.Diagnostics.ProcessStartInfo i = new System.Diagnostics.ProcessStartInfo(File, Arguments);
			i.UseShellExecute = false;
			i.RedirectStandardOutput = true;
			using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(i))
			{
				string Output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return Output;
			}
		}

		/// <summary>
		/// The studio as the README starts it, from the built tree: it reaches the licence
		/// question, and once that is answered (the install is refused) it ends without an error
		/// and without writing its settings.
		/// </summary>
		[Fact]
		public void StartStopsAtTheLicenceCheckAndClosesWithoutSavingTheSettings()
		{
			string Bin = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(StudioStartTests).Assembly.CodeBase).LocalPath), "..", "..", "..", "out", "bin"));
			string Config = Path.Combine(Bin, "..", "EditorConfig.xml");
			Func<DateTime> Saved = () => File.Exists(Config) ? File.GetLastWriteTimeUtc(Config) : DateTime.MinValue;
			DateTime Before = Saved();

			System.Diagnostics.ProcessStartInfo i = new System.Diagnostics.ProcessStartInfo("mono", "Belrivel.exe");
			i.WorkingDirectory = Bin;
			i.UseShellExecute = false;
			i.RedirectStandardOutput = i.RedirectStandardError = true;
			using (System.Diagnostics.Process Studio = System.Diagnostics.Process.Start(i))
			{
				System.Threading.Tasks.Task<string> Output = Studio.StandardOutput.ReadToEndAsync(), Errors = Studio.StandardError.ReadToEndAsync();
				string Window = Run("xdotool", "search --sync --name \"Licence Manager\"").Trim();
				Run("xdotool", "windowfocus --sync " + Window + " key Return");
				Assert.True(Studio.WaitForExit(30000));
				Assert.Equal(0, Studio.ExitCode);
				Assert.DoesNotContain("Exception", Output.Result + Errors.Result);
			}
			Assert.Equal(Before, Saved());
		}
	}
}
