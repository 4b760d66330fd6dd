/*
 * Lists device configurations from configurable plug-ins and opens the default settings of the one
 * selected. Construction queries two plug-in services, loads each plug-in that is an
 * AutoSettingsWithCategoryItems, and walks its categories and their items. Each item gets a row
 * whose Tag holds the plug-in, the category and the config. The click handler replays the category
 * and item choice on that same plug-in instance before opening the defaults.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Belrivel.PluginAutoSettings;

namespace Belrivel
{
	/// <summary>
	/// Lists the items of the device plug-ins, core and external; Default Settings opens the
	/// chosen item's default settings in its plug-in.
	/// </summary>
	public class DialogEditDevicesDefaults : Form
	{
		private ListView listViewItems;
		private Button buttonSettings;
		private Button buttonClose;

		public DialogEditDevicesDefaults()
		{
			listViewItems = new ListView();
			listViewItems.View = View.Details;
			listViewItems.FullRowSelect = true;
			listViewItems.MultiSelect = false;
			listViewItems.Location = new Point(12, 12);
			listViewItems.Size = new Size(456, 260);
			listViewItems.Columns.Add("Device", 220);
			listViewItems.Columns.Add("Category", 220);

			buttonSettings = new Button();
			buttonSettings.Location = new Point(12, 284);
			buttonSettings.Size = new Size(120, 23);
			buttonSettings.Text = "Default Settings";
			buttonSettings.Click += new System.EventHandler(buttonSettings_Click);

			buttonClose = new Button();
			buttonClose.DialogResult = DialogResult.Cancel;
			buttonClose.Location = new Point(393, 284);
			buttonClose.Text = "&Close";

			CancelButton = buttonClose;
			ClientSize = new Size(480, 319);
			Controls.Add(listViewItems);
			Controls.Add(buttonSettings);
			Controls.Add(buttonClose);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Devices/Plugins Default Settings";

			// Device plug-ins come first, then external device plug-ins appended after them.
			ArrayList Plugins = Belrivel.Loader.Loader.QueryPlugins(STDClasses.ClassConfigurablePlugin, STDClasses.ClassServiceConfigurablePluginDevice);
			Plugins.AddRange(Belrivel.Loader.Loader.QueryPlugins(STDClasses.ClassConfigurablePlugin, STDClasses.ClassServiceConfigurablePluginExternalPluginDevice));
			foreach (Belrivel.Loader.Plugin p in Plugins)
			{
				// A plug-in of another kind yields null here and is skipped.
				AutoSettingsWithCategoryItems Plugin = p.CreateInstance(0) as AutoSettingsWithCategoryItems;
				if (Plugin == null)
					continue;

				// LoadInfo with the assembly path is set before OnLoad runs.
				Plugin.LoadInfo = new PluginAutoSettingsLoadInfo();
				Plugin.LoadInfo.AssemblyFilePath = p.GetAssemblyFilePath();
				Plugin.OnLoad();

				foreach (AutoSettingsCategory Category in Plugin.GetCategories())
				{
					// GetCategoryItems is read only after this category is chosen, once per
					// category in turn.
					Plugin.ChooseCategory(Category, new AutoSettingsCategoryStartupParameters());
					// The typed foreach casts each item, so an item of another type throws
					// InvalidCastException.
					foreach (GenericDevicesTools.GenericDeviceIniFileConfig Config in Plugin.GetCategoryItems())
					{
						ListViewItem Item = new ListViewItem(Config.ToAutoSettingsCategoryFamilyString() + "/" + Config.ManufacturerModel);
						Item.SubItems.Add(Category.Name);
						// The click handler reads the Tag back by position: plug-in, category,
						// config.
						Item.Tag = new object[] { Plugin, Category, Config };
						listViewItems.Items.Add(Item);
					}
				}
			}
		}

		private void buttonSettings_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, the click does nothing.
			if (listViewItems.SelectedItems.Count == 0)
				return;

			object[] Tag = (object[])listViewItems.SelectedItems[0].Tag;
			AutoSettingsWithCategoryItems Plugin = (AutoSettingsWithCategoryItems)Tag[0];

			// The plug-in's settings control follows its chosen category, then its chosen item.
			Plugin.ChooseCategory((AutoSettingsCategory)Tag[1], new AutoSettingsCategoryStartupParameters());
			Plugin.ChooseCategoryItem((GenericDevicesTools.GenericDeviceIniFileConfig)Tag[2]);
			Plugin.OpenCategoryItemDefaultSettings();
		}
	}
}
