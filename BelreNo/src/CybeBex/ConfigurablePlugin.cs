using System;
using System.Collections;
using System.Windows.Forms;

using Belrivel.CommonsManaged;
using Belrivel.Devices;
using Belrivel.PluginAutoSettings;

namespace CybeBex
{
	/// <summary>
	/// The robot-compatibility plug-in of the SXW24 servo controller. Its category opens the
	/// dialog that maps the controller's channels to the servo motors of the robot that the host
	/// hands it (LoadInfo.PHXParent), on the mapping file that the host names
	/// (LoadInfo.ConfigurationFile); OK saves the file.
	/// </summary>
	public class ConfigurablePlugin : AutoSettings
	{
		public override void OnLoad()
		{
		}

		public override ArrayList GetCategories()
		{
			ArrayList ret = new ArrayList();
			ret.Add(new AutoSettingsCategory(this, "SXW24", "SXW24 servo controller", "compatibility/CybeBex/SXW24", (System.Drawing.Image)null));
			return ret;
		}

		public override bool ChooseCategory(AutoSettingsCategory Category, AutoSettingsCategoryStartupParameters Parameters)
		{
			SXWInitFile IniFile = new SXWInitFile(LoadInfo.ConfigurationFile);
			using (BelreNo.SXW24 Dialog = new BelreNo.SXW24(ref IniFile, (BelrivelPHX.PHX)LoadInfo.PHXParent))
			{
				if (Dialog.ShowDialog() != DialogResult.OK)
					return false;
			}
			IniFile.Save();
			return true;
		}

		/// <summary>
		/// The settings are edited in the dialog of the category, so there is no settings control.
		/// </summary>
		public override UserControl GetSettingsUC()
		{
			return null;
		}

		/// <summary>
		/// The servo motors among the robot's devices, in the robot's order.
		/// </summary>
		public static ArrayList GetServoMotors(BelrivelPHX.PHX pPhx)
		{
			ArrayList ret = new ArrayList();
			foreach (Device d in pPhx.GetDevices())
			{
				if (d.GetClass() == ActiveEntityClasses.CoreDeviceServoMotor)
					ret.Add(d);
			}
			return ret;
		}
	}
}
