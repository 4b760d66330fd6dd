using System;
using System.Windows.Forms;
using System.IO;
using Belrivel.PluginEx;
using Belrivel.IHM;
using Belrivel.Static;
using System.Collections;
using Belrivel.XML;
using Belrivel.Images;



namespace Belrivel.Material
{
	/// <summary>
	/// The material default plugin
	/// </summary>
	public class MaterialPlugin : Belrivel.PluginEx.PluginEx
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public MaterialPlugin() 
			: base("material", "physics")
		{
			Name = "Material Editor";

			try
			{
				// CreateDirectory does nothing when the folder already exists, so this is repeated
				// on every load without harm.
				Directory.CreateDirectory(Folders.VersionFolder + @"\Material");
				Directory.CreateDirectory(Folders.VersionFolder + @"\Material\pictures");
			}
			catch (Exception ex)
			{
				// A failure here is only reported; the menu command below is still registered.
				MessageBox.Show(ex.Message, "Material Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// See if the tools menu is created
			Belrivel.IHM.Menu ToolsMenu = Menus.QueryMenu("Tools", true);

			// The shared material store, active part and command are created once and reused by
			// every later instance of this plugin.
			if (Statics.Materials == null)
			{
				Statics.Materials = new Materials();
			}

			if (Statics.ActivePart == null)
			{
				Statics.ActivePart = new MaterialPluginActiveIHMPart();
			}

			if (Statics.CommandOpenEditor == null)
			{
				// The Tools menu item is added only together with the command, so loading the
				// plugin twice does not add a second entry.
				Statics.CommandOpenEditor = Commands.LoadCommand(
					Statics.ActivePart,
					"Material Editor",
					"Material Editor",
					"Tools",
					MImageList_IHM.GetImageList().Images[(int)MImageList_IHM.index.tools]);

				// Ties the command to the active part before the menu item is built from it.
				Statics.CommandOpenEditor.SetPersistantParent(Statics.ActivePart);
				ToolStripItem ToolMItem = Statics.CommandOpenEditor.CreateMenuItem();

				ToolsMenu.DropDownItems.Add(ToolMItem);

			}
		}

		/// <summary>
		/// Create document
		/// </summary>
		/// <param name="Category">Category of the document's plugin</param>
		/// <param name="SuggestedShortName">A suggested short name</param>
		/// <returns>The document that was created. Null if it could not be created</returns>
		public override Document CreateDocument(Belrivel.PluginEx.Category Category, string SuggestedShortName)
		{
			// This plugin creates no documents; callers get null, which the contract reads as
			// "could not be created".
			Document Doc = null;

			return Doc;
		}


		/// <summary>
		/// Import document
		/// </summary>
		/// <param name="DocumentName">Name of the imported document</param>
		/// <param name="FileFullPath">Storage file</param>
		/// <param name="ExpectedCategory">The category the new document expected to be of</param>
		/// <param name="DocumentNode">The node of the importer document</param>
		/// <returns>null if the document could not be imported</returns>
		public override Document ImportDocument(string DocumentName, string FileFullPath, Belrivel.PluginEx.Category ExpectedCategory, Belrivel.IHM.GenericNode DocumentNode)
		{
			// Importing is not handled here either and always yields null.
			Document Doc = null;

			return Doc;
		}

		/// <summary>
		/// Serialize additional inner preproject data.
		/// </summary>
		/// <param name="hash">Hashtable used to store/retrieve additional inner data</param>
		/// <param name="bWrite">True to store data in the hashtable, false to retrieve it</param>
		public override void SerializeInnerPreProjectData(Hashtable hash, bool bWrite)
		{

		}

		/// <summary>
		/// Serialize additional inner postproject data.
		/// </summary>
		/// <param name="hash">Hashtable used to store/retrieve additional inner data</param>
		/// <param name="bWrite">True to store data in the hashtable, false to retrieve it</param>
		public override void SerializeInnerPostProjectData(Hashtable hash, bool bWrite)
		{

		}


		/// <summary>
		/// Notifies that the project is completely started
		/// </summary>
		public override void PostProjectStartup()
		{
		}
	}
}
