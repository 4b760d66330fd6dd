/*
 * Command-line example of the robot compatibility plug-in. It starts the platform statics from the
 * install root and loads the compatibility plug-ins. It then builds a robot holding one
 * servo-motor device for each remaining argument. After that it points the plug-in at the mapping
 * file, chooses its first category and prints the result, followed by the file's contents.
 */
using System;
using System.IO;
using Belrivel.CommonsManaged;
using Belrivel.PluginAutoSettings;
using Belrivel.Static;

namespace CompatibilityExample
{
	class Program
	{
		/// <summary>
		/// Arguments: the install root (the parent of bin), the mapping file, then the full names
		/// of the robot's servo motors.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Belrivel.Static.Tools.StartupStatics(Path.GetFullPath(args[0]));
			Belrivel.Loader.Loader.LoadFiles(Directory.GetFiles(Folders.CompatibilityPluginsFolder, "*.dll"));

			BelrivelPHX.PHX Robot = new BelrivelPHX.PHX();
			// Arguments from index 2 on are the servo names; with only two arguments the robot has
			// no devices.
			for (int i = 2; i < args.Length; i++)
				Robot.AddDevice(new Belrivel.Devices.Device(args[i], ActiveEntityClasses.CoreDeviceServoMotor));

			Belrivel.Loader.Plugin p = Belrivel.Loader.Loader.QueryPlugin(STDClasses.ClassConfigurablePlugin, STDClasses.ClassServiceConfigurablePluginRobotCompatibility);
			AutoSettings Plugin = (AutoSettings)p.CreateInstance(0);
			Plugin.LoadInfo = new PluginAutoSettingsLoadInfo();
			Plugin.LoadInfo.AssemblyFilePath = p.GetAssemblyFilePath();
			Plugin.LoadInfo.PHXParent = Robot;
			Plugin.LoadInfo.ConfigurationFile = Path.GetFullPath(args[1]);
			Plugin.OnLoad();

			// Only the first category is used; the others are ignored.
			AutoSettingsCategory Category = (AutoSettingsCategory)Plugin.GetCategories()[0];
			Console.WriteLine("category " + Category.Categories + ": " + Category.Name);
			Console.WriteLine("saved: " + Plugin.ChooseCategory(Category, new AutoSettingsCategoryStartupParameters()));
			// The file is printed only if it exists after choosing the category.
			if (File.Exists(args[1]))
				Console.Write(File.ReadAllText(args[1]));
		}
	}
}
