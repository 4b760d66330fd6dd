/*
 * Registers a .wbt importer with the host's configurable-plugin system. A factory returns an
 * Importer, which offers one file category. When that category is chosen, the importer shows a
 * settings dialog and parses the file with the VRML reader. It then creates a physics-modeler
 * document named after the input file, sets the reader's shared static directories, fills the
 * document's scene and saves it.
 */
using System;
using System.Collections;
using Belrivel.IHM;
using Belrivel.PHX;
using Belrivel.PluginAutoSettings;
using Belrivel.PHX.IHM;
using Microsoft.DirectX;
using System.IO;

using ImportVRML;

namespace ImportWBT
{
	public class Instance
	{
		public static object CreateInstance(ulong renderHandle, ulong nodeHandle){
			// Both handles are ignored; each call returns a new Importer.
			AutoSettings ret = new Importer();
			return ret;
		}
		public static string GetClass(){
			return STDClasses.ClassConfigurablePlugin;
		}
		public static string GetClassService(){
			return STDClasses.ClassServiceConfigurablePluginImporter;
		}
	}

	public class Importer : AutoSettings
	{
		private PHXPlugin phxplugin;
		private DocumentPHX document;
		private BelrivelPHX.PHX phx;
		public override void OnLoad(){
		}
		public override ArrayList GetCategories(){
			ArrayList ret = new ArrayList();
			ret.Add(new AutoSettingsCategory(this, "WBT importer", "Webot files (*.WBT)|*.wbt", ".wbt", (System.Drawing.Image)null));
			return ret;
		}
		public override bool ChooseCategory(AutoSettingsCategory Category, AutoSettingsCategoryStartupParameters Parameters){
			Settings settings = new Settings();
			settings.bAsPHX = true;
			settings.bImportTexture = true;
			if (settings.ShowDialog() == System.Windows.Forms.DialogResult.OK){
				// Param1 holds the chosen file path; an empty path skips the import.
				if (Parameters.Param1 != ""){
					ImportVRML.VRML vrml = new VRML(Parameters.Param1);
					if (vrml.DoImport()){
						Command cm = Commands.Connect(null,"status_label1","");
						cm.SetText(null, "Importing geoms ...");
						Belrivel.Loader.Plugin loaderPlugin = Belrivel.Loader.Loader.QueryPlugin("modeler","physics");
						phxplugin = loaderPlugin.CreateInstance(0) as PHXPlugin;
						string cat = "";
						// The category is mphx unless the dialog cleared bAsPHX.
						if (settings.bAsPHX){cat="mphx";}else{cat="mworld";}
						string docName = System.IO.Path.GetFileName(Parameters.Param1);
						// Requiring dotIndex > 0 keeps names that start with a dot whole:
						// "arena.wbt" becomes "arena", ".wbt" stays ".wbt".
						int dotIndex = docName.LastIndexOf('.');
						if (dotIndex > 0)
							docName = docName.Substring(0, dotIndex);
						document = phxplugin.CreateDocumentFromCategoryExtention(cat, docName) as DocumentPHX;
						if (document != null){
							// This save runs before FileName is read, and that file's folder
							// becomes the output directory.
							document.DoSaveForCreation();
							ImportVRML.Variables.OutputDirectory = System.IO.Path.GetDirectoryName(document.FileName);
							ImportVRML.Variables.InputDirectory = System.IO.Path.GetDirectoryName(Parameters.Param1);
							// Both directories end with a backslash, so C:\in becomes C:\in\.
							if (!ImportVRML.Variables.OutputDirectory.EndsWith("\\"))
								ImportVRML.Variables.OutputDirectory += "\\";
							if (!ImportVRML.Variables.InputDirectory.EndsWith("\\"))
								ImportVRML.Variables.InputDirectory += "\\";
							ImportVRML.Variables.bImportTextures = settings.bImportTexture;
							Documents.DisplayDocument(document);
							phx = document.GetPhx();
							vrml.Execute(phx);
							vrml = null;
							cm.SetText(null, "Import succeeded");
							document.DoSave();
						}else{
							cm.SetText(null,"Import canceled");
						}
					}
				}
			}

			// Returns true even if the dialog was canceled or parsing failed.
			return true;
		}
		public override System.Windows.Forms.UserControl GetSettingsUC(){
			return null;
		}
		public override string GetSettingsString(){
			return "";
		}
	}
}
