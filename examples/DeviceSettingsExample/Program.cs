/*
 * Command-line example of a device settings plug-in. It loads the core device, device plug-in and
 * wizard assemblies, and then finds the plug-in whose assembly file name matches the second
 * argument. It chooses one category and that category's first item, shows the settings dialog,
 * applies the overrides, and prints the settings string and every overridable variable.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Belrivel.PluginAutoSettings;
using Belrivel.PluginAutoSettings.AutoVariable;
using Belrivel.Static;

namespace DeviceSettingsExample
{
	class Program
	{
		/// <summary>
		/// Arguments: the install root (the parent of bin), the plug-in's file name, and the
		/// category to choose (its family, as "Acme/M1"; the first when left out).
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Tools.StartupStatics(Path.GetFullPath(args[0]));
			Belrivel.Loader.Loader.LoadFiles(Directory.GetFiles(Folders.DevicesCoreFolder, "*.dll"));
			Belrivel.Loader.Loader.LoadFiles(Directory.GetFiles(Folders.DevicesPluginsFolder, "*.dll"));
			Belrivel.Loader.Loader.LoadFiles(Directory.GetFiles(Folders.WizardsFolder, "*.dll", SearchOption.AllDirectories));

			AutoSettingsWithCategoryItems Plugin = null;
			foreach (string Service in new[] { STDClasses.ClassServiceConfigurablePluginDevice, STDClasses.ClassServiceConfigurablePluginExternalPluginDevice })
			{
				foreach (Belrivel.Loader.Plugin p in Belrivel.Loader.Loader.QueryPlugins(STDClasses.ClassConfigurablePlugin, Service))
				{
					// Matching is by file name alone, across both services; if several plug-ins
					// match, the last one found is used.
					if (Path.GetFileName(p.GetAssemblyFilePath()) == args[1])
					{
						Plugin = (AutoSettingsWithCategoryItems)p.CreateInstance(0);
						Plugin.LoadInfo = new PluginAutoSettingsLoadInfo();
						Plugin.LoadInfo.AssemblyFilePath = p.GetAssemblyFilePath();
					}
				}
			}
			// The handler is attached before any other call on the plug-in, so every override it
			// reports is printed.
			Plugin.EventOverrideVariable += (Name, Value, Type) => Console.WriteLine("override " + Name + " = " + Value);
			Plugin.OnLoad();

			foreach (AutoSettingsCategory Category in Plugin.GetCategories())
			{
				Console.WriteLine("category " + Category.Categories + ": " + Category.Name + ", " + Category.Description);
				// After the first choice GetLastChoosenCategory is no longer null, so only one
				// category is chosen; the rest are still listed.
				if (Plugin.GetLastChoosenCategory() == null && (args.Length < 3 || Category.Categories == args[2]))
				{
					Plugin.ChooseCategory(Category, new AutoSettingsCategoryStartupParameters());
					if (Plugin.GetCategoryItems().Count != 0)
						Plugin.ChooseCategoryItem((GenericDevicesTools.GenericDeviceIniFileConfig)Plugin.GetCategoryItems()[0]);
				}
			}

			// A plug-in with no settings control (the external ones) leaves the dialog at once.
			Console.WriteLine("settings: " + new AutoSettingsDialog(Plugin).ShowDialog());
			Plugin.OnDoOverrides();
			Console.WriteLine("settings string: " + Plugin.GetSettingsString());
			foreach (AutoVariable Variable in Plugin.GetAutoVariablesOverrides())
				Console.WriteLine("overridable " + Variable.Name + ": " + Variable.ToSettingsString());
		}
	}
}
