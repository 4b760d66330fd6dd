/*
 * Tests the material editor and the HTML document plug-in through the studio's menus, commands and
 * dialogs. It also checks that an opened project hands each registered document plug-in the data
 * it saved. Each dialog answer is set up before the action that opens it, private controls are
 * reached by field name through reflection, and material files are read again through a new
 * Materials instance, as a new start would.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Belrivel.HTMLDocument;
using Belrivel.IHM;
using Belrivel.Material;
using Belrivel.Static;
using Xunit;

namespace Belrivel.Tests
{
	using Material = Belrivel.Material.Material;

	/// <summary>
	/// The document plug-ins that the studio loads by name: the Material Editor and the HTML document.
	/// </summary>
	[Collection("Studio")]
	public class DocumentPluginTests
	{
		readonly Studio S = Studio.Instance;

		static T Field<T>(object o, string Name)
		{
			return (T)o.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		/// <summary>
		/// Opens Tools > Material Editor and hands its list to Act, then closes it with OK.
		/// </summary>
		void MaterialEditor(Action<Form> Act)
		{
			S.Do(() =>
			{
				// The list handler runs the given action and then presses OK; every Tools menu
				// item whose text is Material Editor is clicked.
				S.WhenDialog(List => { Act(List); Field<Button>(List, "buttonOK").PerformClick(); });
				foreach (ToolStripItem i in Menus.QueryMenu("Tools", false).DropDownItems)
				{
					if (i.Text == "Material Editor")
						i.PerformClick();
				}
			});
		}

		/// <summary>
		/// Answers the material dialog that Open opens with that name, category, subcategory and picture.
		/// </summary>
		void Edit(Action Open, string Name, string Category, string SubCategory, string Picture)
		{
			S.WhenDialog(d =>
			{
				Field<TextBox>(d, "MaterialName").Text = Name;
				Field<ComboBox>(d, "Categories").Text = Category;
				Field<ComboBox>(d, "SubCategories").Text = SubCategory;
				Field<TextBox>(d, "Picture").Text = Picture;
				// Every edit also sets LAZNoise to 7, which the first test reads back.
				Field<NumericUpDown>(d, "LAZNoise").Value = 7;
				((Button)d.AcceptButton).PerformClick();
			});
			Open();
		}

		static Material Last()
		{
			ArrayList All = Statics.Materials.MaterialsArray;
			// New materials are expected at the end of the shared list; an empty list makes the
			// index -1 and throws.
			return (Material)All[All.Count - 1];
		}

		[Fact]
		public void NewMaterialIsSavedWithItsPictureReadAgainAtTheNextStartThenEditedAndDeleted()
		{
			string Picture = Path.Combine(S.Root, "wood.png");
			// A 4 by 4 bitmap is enough to give the material a picture file to copy.
			new Bitmap(4, 4).Save(Picture);
			Material Oak = null;
			MaterialEditor(List =>
			{
				Edit(() => Field<ToolStripButton>(List, "toolStripButtonCreateNew").PerformClick(), "Oak", "Wood", "Hard", Picture);
				Oak = Last();
			});
			string File1 = Path.Combine(Folders.VersionFolder, "Material", Oak.Guid + ".mat.xml");
			// Both files are named by the material's GUID under the Material folder: the
			// definition as .mat.xml, and the picture copy, under pictures, as GUID_wood.png.
			string Copy = Path.Combine(Folders.VersionFolder, "Material", "pictures", Oak.Guid + "_wood.png");
			Assert.True(File.Exists(File1));
			Assert.True(File.Exists(Copy));

			Material Read = new Materials().QueryMaterialByGuid(Oak.Guid);
			Assert.Equal(new object[] { "Oak", "Wood", "Hard", 7 }, new object[] { Read.Name, Read.Category, Read.SubCategory, Read.LAZNoise });
			Assert.NotNull(Read.Image);

			MaterialEditor(List =>
			{
				Field<ListBox>(List, "MaterialsList").SelectedItem = Oak;
				Edit(() => Field<ToolStripButton>(List, "MaterialProperties").PerformClick(), "Oak 2", "Wood", "Hard", Oak.ImagePath);
			});
			Assert.Equal("Oak 2", new Materials().QueryMaterialByGuid(Oak.Guid).Name);

			MaterialEditor(List =>
			{
				Field<ListBox>(List, "MaterialsList").SelectedItem = Oak;
				Field<ToolStripButton>(List, "DeleteMaterial").PerformClick();
			});
			// Deleting removes both files, and the shared list no longer finds the GUID.
			Assert.False(File.Exists(File1), File1);
			Assert.False(File.Exists(Copy), Copy);
			Assert.Null(Statics.Materials.QueryMaterialByGuid(Oak.Guid));
		}

		[Fact]
		public void CategoryFiltersAndViewChangeTheListAndSelectionHandsBackTheChosenMaterial()
		{
			Material Steel = null, Iron = null;
			ArrayList Listed = new ArrayList();
			int LargeHeight = 0;
			MaterialEditor(List =>
			{
				Edit(() => Field<ToolStripButton>(List, "toolStripButtonCreateNew").PerformClick(), "Steel", "Metal", "Alloy", "");
				Steel = Last();
				Edit(() => Field<ToolStripButton>(List, "toolStripButtonCreateNew").PerformClick(), "Iron", "Metal", "Pure", "");
				Iron = Last();
			});
			MaterialEditor(List =>
			{
				ToolStripComboBox Categories = Field<ToolStripComboBox>(List, "Categories"), SubCategories = Field<ToolStripComboBox>(List, "SubCategories");
				ListBox Items = Field<ListBox>(List, "MaterialsList");
				// The Metal category shows its two materials; the Pure subcategory narrows that to
				// Iron.
				Categories.SelectedItem = Statics.Materials.QueryCategory("Metal");
				Listed.Add(Items.Items.Count);
				SubCategories.SelectedItem = Statics.Materials.QueryCategory("Metal").Query("Pure");
				Listed.AddRange(Items.Items);
				Field<ToolStripMenuItem>(List, "largeImagesToolStripMenuItem").PerformClick();
				LargeHeight = Items.ItemHeight;
			});
			Assert.Equal(new object[] { 2, Iron }, Listed.ToArray());
			Assert.Equal(64, LargeHeight);

			Material Chosen = null;
			S.Do(() =>
			{
				MaterialList Selection = new MaterialList(null, true);
				S.WhenDialog(List =>
				{
					Field<ListBox>(List, "MaterialsList").SelectedItem = Steel;
					Field<Button>(List, "buttonOK").PerformClick();
				});
				// ShowDialog returns only when the dialog closes, so the handler set above chooses
				// Steel and presses OK, and MaterialSelected then hands Steel back.
				Selection.ShowDialog();
				Chosen = Selection.MaterialSelected;
			});
			Assert.Same(Steel, Chosen);
		}

		/// <summary>
		/// Records what it reads back: each serialize stage stores its name under Value when
		/// writing and appends it when reading, and startup appends started.
		/// </summary>
		class RecordingPlugin : Belrivel.PluginEx.PluginEx
		{
			public string Read = "";
			public RecordingPlugin() : base("test", "recording") { }
			public override Document CreateDocument(Belrivel.PluginEx.Category c, string n) { return null; }
			public override Document ImportDocument(string a, string b, Belrivel.PluginEx.Category c, GenericNode d) { return null; }
			public override void SerializeInnerPreProjectData(Hashtable h, bool w) { Serialize(h, w, "pre"); }
			public override void SerializeInnerPostProjectData(Hashtable h, bool w) { Serialize(h, w, "post"); }
			public override void PostProjectStartup() { Read += " started"; }
			void Serialize(Hashtable h, bool w, string Stage) { if (w) h["Value"] = Stage; else Read += " " + h["Value"]; }
		}

		[Fact]
		public void AnOpenedProjectHandsEachDocumentPluginTheDataItSavedThenStartsIt()
		{
			RecordingPlugin p = new RecordingPlugin();
			string f = Path.Combine(S.Root, Guid.NewGuid().ToString("N") + ".mdsp");
			// Added to the static plug-in list before saving so the project stores its data, and
			// removed in finally so later tests don't see it.
			Belrivel.PluginEx.PluginEx.Plugins.Add(p);
			try
			{
				new Belrivel.Project.Project(null).SaveProjectAs(f);
				S.Do(() => S.Call("OpenProject", f));
			}
			finally
			{
				Belrivel.PluginEx.PluginEx.Plugins.Remove(p);
			}
			// Each step appends a space and its text, so pre, post and startup in that order give
			// " pre post started".
			Assert.Equal(" pre post started", p.Read);
		}

		[Fact]
		public void HTMLDocumentShowsAsATabAndSaveAsksForItsFileFirst()
		{
			string Saved = Path.Combine(S.Root, "page.html");
			DocumentHTMLViewer Doc = null;
			bool[] Filled = null;
			string Title = null, Shown = null;
			S.Do(() =>
			{
				Belrivel.PluginEx.PluginEx Plugin = (Belrivel.PluginEx.PluginEx)Belrivel.Loader.Loader.QueryPlugin("viewer", "browser").CreateInstance(0);
				// The name given at creation is not what the tab shows: after Save the title is
				// the file name.
				Doc = (DocumentHTMLViewer)Plugin.CreateDocument(new Belrivel.PluginEx.Category(), "ignored");
				Documents.DisplayDocument(Doc);
				Filled = new[] { Doc.SetHTMLBuffer("<html><body>Hello</body></html>"), Doc.NavigateURL("about:blank") };
				// The dialog is answered with the path minus its extension, and the saved file
				// gets .html, so FileName is the full page.html path.
				S.WhenFileDialog(Path.ChangeExtension(Saved, null));
				S.Get<Belrivel.IHM.Command>("CommandSave").CreateMenuItem().PerformClick();
				Title = S.Get<Crownwood.DotNetMagic.Controls.TabControl>("DocumentsTab").SelectedTab.Text;
				Shown = ((WebBrowser)S.Get<Crownwood.DotNetMagic.Controls.TabControl>("DocumentsTab").SelectedTab.Controls[0]).DocumentText;
			});
			Assert.Equal(new[] { true, true }, Filled);
			Assert.Same(Doc, Documents.ActiveDocument);
			Assert.Equal("page.html", Title);
			Assert.Equal(Saved, Doc.FileName);
			Assert.Equal(Shown, File.ReadAllText(Saved));
			// Once saved, the Save command's menu text names the active document's file.
			Assert.Equal("Save page.html", S.Get<Belrivel.IHM.Command>("CommandSave").CreateMenuItem().Text);

			// Save As goes to the active document too, not to the studio's project.
			string Again = Path.Combine(S.Root, "again.html"), Project = S.ProjectPath;
			S.Do(() =>
			{
				using (S.WhenFileDialog(Again))
					S.Get<Belrivel.IHM.Command>("CommandSaveAs").CreateMenuItem().PerformClick();
			});
			Assert.Equal(Again, Doc.FileName);
			Assert.Equal(Shown, File.ReadAllText(Again));
			Assert.Equal(Project, S.ProjectPath);

			// A Save As that can't write says so and keeps the document's file.
			string Missing = Path.Combine(S.Root, "missing", "page.html"), Report = null;
			System.Windows.Forms.Timer Reported = null;
			S.Do(() =>
			{
				// The message box handler is set inside the action passed with the file dialog
				// answer, and the Timer it returns is disposed after Save As returns.
				using (S.WhenFileDialog(Missing, () => Reported = S.WhenDialog(m => { Report = m.Text; m.Close(); })))
					S.Get<Belrivel.IHM.Command>("CommandSaveAs").CreateMenuItem().PerformClick();
				Reported.Dispose();
			});
			// The report's title is the document's current file, again.html, which the document
			// keeps after the failed write.
			Assert.Equal("again.html", Report);
			Assert.Equal(Again, Doc.FileName);

			S.Do(() => Documents.CloseDocument(Doc));
			// Both filling calls returned true while the document was displayed; once it is
			// closed, SetHTMLBuffer returns false.
			Assert.False(Doc.SetHTMLBuffer("<html></html>"));
		}
	}
}
