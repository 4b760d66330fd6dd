using System;
using System.IO;
using System.Windows.Forms;
using Belrivel.HTMLDocument;
using Belrivel.IHM;

namespace HTMLDocumentExample
{
	/// <summary>
	/// Does the host's part for the HTML document plug-in: a window with the studio's File menu
	/// commands Save and Save As and a documents tab, the plug-in loaded through the studio's
	/// loader, and one HTML document that shows the page of the file given on the command line.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Form Host = new Form();
			Host.Text = "HTML document";
			ToolStripContainer Strips = new ToolStripContainer();
			Strips.Dock = DockStyle.Fill;
			MenuStrip MenuBar = new MenuStrip();
			Strips.TopToolStripPanel.Controls.Add(MenuBar);
			Crownwood.DotNetMagic.Controls.TabControl Tab = new Crownwood.DotNetMagic.Controls.TabControl();
			Tab.Dock = DockStyle.Fill;
			Strips.ContentPanel.Controls.Add(Tab);
			Host.Controls.Add(Strips);
			new Manager(Tab, MenuBar, new StatusStrip(), Strips, Strips.ContentPanel, Tab);
			new ActiveIHMParts();

			Belrivel.IHM.Menu File = Menus.QueryMenu("File", true);
			File.DropDownItems.Add(Commands.LoadCommand(null, "Save", "save", "File", null).CreateMenuItem());
			File.DropDownItems.Add(Commands.LoadCommand(null, "Save As...", "saveas", "File", null).CreateMenuItem());

			Belrivel.Loader.Loader.LoadFiles(new string[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Belrivel.HTMLDocument.dll") });
			Belrivel.PluginEx.PluginEx Plugin = (Belrivel.PluginEx.PluginEx)Belrivel.Loader.Loader.QueryPlugin("viewer", "browser").CreateInstance(0);
			DocumentHTMLViewer Document = (DocumentHTMLViewer)Plugin.CreateDocument(new Belrivel.PluginEx.Category(), "");
			Documents.DisplayDocument(Document);
			Document.SetHTMLBuffer(System.IO.File.ReadAllText(args[0]));

			Application.Run(Host);
		}
	}
}
