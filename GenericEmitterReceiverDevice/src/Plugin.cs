/*
 * Lists generic emitter/receiver devices that are described by ini files and exposes them to the
 * host as settings categories. OnLoad loads each ini file that names this assembly into a config
 * object and groups the devices by category id. The host then calls ChooseCategory to build the
 * item list and ChooseCategoryItem to select a device. From then on the selected config drives
 * GetSettingsString, Serialize, GetAutoVariablesOverrides and the settings dialogs. Only the radio
 * and light categories have settings handling. Sound and electric devices are listed, but they
 * yield empty settings and open no dialog.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Belrivel.PluginAutoSettings;
using Belrivel.PluginAutoSettings.AutoVariable;
using Win32Calls;
using Belrivel.CommonsManaged;
using Belrivel.Static;
using GenericDevicesTools;
using WizardGenericDevices;

namespace GenericEmitterReceiverDevice
{
    public class Plugin : ExternalPluginAutoSettings
    {
        /// <summary>
        /// One category object per distinct category id, created when the first device of that id
        /// is loaded.
        /// </summary>
        private ArrayList _Categories;
        /// <summary>
        /// Every loaded device config, in the order the files were found; this list is never
        /// filtered.
        /// </summary>
        private ArrayList _Devices;
        /// <summary>
        /// The devices of the chosen category; the list is replaced on each ChooseCategory call.
        /// </summary>
        private ArrayList _SelectedDevices;
        private AutoSettingsCategory _CurrentCategory;
        /// <summary>
        /// The selected device. When it is null, the settings string is empty, Serialize adds
        /// nothing of its own, and no dialog opens.
        /// </summary>
        private GenericDeviceIniFileConfig _CurrentSelectedConfigItem;

        public override void OnLoad()
        {
            _Categories = new ArrayList();
            _Devices = new ArrayList();
            _SelectedDevices = new ArrayList();

            string path = LoadInfo.AssemblyFileName;
            // Searches every subfolder of the devices folder, so a device's ini file can sit at
            // any depth.
            string[] iniFiles = Directory.GetFiles(Folders.DevicesPluginsFolder, "*.ini", SearchOption.AllDirectories);
            foreach (string iniFile in iniFiles)
            {
                string s = "";
                // Reads the "settingsassembly" key of the "plugin" section, defaulting to empty
                // when the key is absent.
                Registry.GetPrivateProfileStringW("plugin", "settingsassembly", "", ref s, iniFile);
                // A file is taken only when the key is non-empty and, lowercased, equals this
                // plugin's assembly file name; all other files are skipped.
                if (s != "" && s.ToLower() == path)
                {
                    GenericDeviceEmitterReceiverIniFileConfig g = new GenericDeviceEmitterReceiverIniFileConfig();
                    // The base config is read only to learn the category id. The file is then read
                    // again into the config type that category needs.
                    g.FromFile(iniFile);
                    if (g.SettingsAssemblyGenericDeviceCategory == "emitterreceiverradio")
                    {
                        GenericDeviceEmitterReceiverWithIPAddrIniFileConfig k = new GenericDeviceEmitterReceiverWithIPAddrIniFileConfig();
                        k.FromFile(iniFile);
                        // Radio devices need the subtype that carries a network name and an IP
                        // address. The other three categories use the base emitter/receiver type.
                        MergeConfigToCategory(k, "Radio Emitters/Receivers");
                    }
                    else if (g.SettingsAssemblyGenericDeviceCategory == "emitterreceiverlight")
                    {
                        GenericDeviceEmitterReceiverIniFileConfig gg = new GenericDeviceEmitterReceiverIniFileConfig();
                        gg.FromFile(iniFile);
                        MergeConfigToCategory(gg, "Light waves Emitters/Receivers");
                    }
                    else if (g.SettingsAssemblyGenericDeviceCategory == "emitterreceiversound")
                    {
                        GenericDeviceEmitterReceiverIniFileConfig gg = new GenericDeviceEmitterReceiverIniFileConfig();
                        gg.FromFile(iniFile);
                        MergeConfigToCategory(gg, "Sound waves Emitters/Receivers");
                    }
                    else if (g.SettingsAssemblyGenericDeviceCategory == "emitterreceiverelectric")
                    {
                        GenericDeviceEmitterReceiverIniFileConfig gg = new GenericDeviceEmitterReceiverIniFileConfig();
                        gg.FromFile(iniFile);
                        MergeConfigToCategory(gg, "Electrics waves Emitters/Receivers");
                    }
                }
            }
        }

        /// <summary>
        /// Registers the device, then makes sure its category exists. For example, with two radio
        /// files and one light file, _Devices gets three entries and _Categories gets two. Each
        /// category takes its title and image from the first device of its id.
        /// </summary>
        private void MergeConfigToCategory(GenericDeviceEmitterReceiverIniFileConfig c, string Title)
        {
            CoreDeviceAutoSettingsCategory cat = null;
            string categoryId = c.SettingsAssemblyGenericDeviceCategory;
            // The device is added even when its category already exists, so every matching file
            // becomes an item.
            _Devices.Add(c);

            foreach (CoreDeviceAutoSettingsCategory item in _Categories)
            {
                if (item.Categories == categoryId)
                {
                    cat = item;
                    break;
                }
            }

            if (cat == null)
            {
                cat = new CoreDeviceAutoSettingsCategory(this, Belrivel.CommonsManaged.ActiveEntityClasses.EmitterReceiver, Title, "", categoryId, c.Image);
                _Categories.Add(cat);
            }
        }

        /// <summary>
        /// Returns null; settings are edited through the dialogs opened by OpenCategoryItemSettings
        /// instead.
        /// </summary>
        public override UserControl GetSettingsUC()
        {
            return null;
        }

        /// <summary>
        /// Builds semicolon-separated key=value pairs from the selected device. A radio device with
        /// name "net", address "x" and the limit on gives "networkname=net;ipaddr=x;limitrange=1".
        /// A light device gives only "limitrange=0" or "limitrange=1". Any other category, or no
        /// selection, gives an empty string.
        /// </summary>
        public override string GetSettingsString()
        {
            string s = "";

            if (_CurrentSelectedConfigItem != null)
            {
                switch (_CurrentSelectedConfigItem.SettingsAssemblyGenericDeviceCategory)
                {
                    case "emitterreceiverradio":
                        GenericDeviceEmitterReceiverWithIPAddrIniFileConfig config = _CurrentSelectedConfigItem as GenericDeviceEmitterReceiverWithIPAddrIniFileConfig;
                        s += "networkname=" + config.NetworkName + ";";
                        s += "ipaddr=" + config.IPAddr + ";";
                        s += "limitrange=" + (config.LimitRangeToZoneLength ? "1" : "0");
                        break;
                    case "emitterreceiverlight":
                        GenericDeviceEmitterReceiverIniFileConfig config2 = _CurrentSelectedConfigItem as GenericDeviceEmitterReceiverIniFileConfig;
                        s += "limitrange=" + (config2.LimitRangeToZoneLength ? "1" : "0");
                        break;
                }
            }

            return s;
        }

        public override ArrayList GetCategories()
        {
            return _Categories;
        }

        public override ArrayList GetCategoryItems()
        {
            return _SelectedDevices;
        }

        /// <summary>
        /// Always reports success. It passes no config file, so choosing a category never selects
        /// an item.
        /// </summary>
        public override bool ChooseCategory(AutoSettingsCategory Category, AutoSettingsCategoryStartupParameters Parameters)
        {
            ChooseCategory(Category, null, Parameters);
            return true;
        }

        /// <summary>
        /// Choosing a category drops the previous item selection, so ChooseCategoryItem must be
        /// called after this method. A null category leaves the item list empty.
        /// </summary>
        private bool ChooseCategory(AutoSettingsCategory Category, GenericDeviceEmitterReceiverIniFileConfig ConfigFile, AutoSettingsCategoryStartupParameters Parameters)
        {
            _CurrentCategory = Category;
            _CurrentSelectedConfigItem = null;
            // This empties the list that earlier GetCategoryItems callers hold. A new list then
            // replaces the field, so callers must fetch the items again.
            _SelectedDevices.Clear();

            if (Category != null)
            {
                _SelectedDevices = CreateDevicesList(Category.Categories);
            }

            return true;
        }

        /// <summary>
        /// Stores the item, which may be null and then clears the selection. It returns false in
        /// every case.
        /// </summary>
        public override bool ChooseCategoryItem(GenericDeviceIniFileConfig ItemConfig)
        {
            bool bReturn = false;

            _CurrentSelectedConfigItem = ItemConfig;

            return bReturn;
        }

        /// <summary>
        /// Copies the loaded devices whose category id matches the filter exactly, keeping load
        /// order. An unknown filter gives an empty list.
        /// </summary>
        private ArrayList CreateDevicesList(string CategoryFilter)
        {
            ArrayList list = new ArrayList();
            foreach (GenericDeviceIniFileConfig g in _Devices)
            {
                if (g.SettingsAssemblyGenericDeviceCategory == CategoryFilter)
                {
                    list.Add(g);
                }
            }

            return list;
        }

        /// <summary>
        /// Finds the first device with the given identifier, then the category whose id equals that
        /// device's category. Both ref outputs are always assigned, set to null when not found. The
        /// method returns true only when both the device and its category are found.
        /// </summary>
        public override bool QueryItemByIdentifier(string Identifier, ref AutoSettingsCategory Category, ref GenericDeviceIniFileConfig Config)
        {
            bool bReturn = false;
            GenericDeviceIniFileConfig cfg = null;
            AutoSettingsCategory c = null;
            for (int i = 0; i < _Devices.Count; i++)
            {
                GenericDeviceIniFileConfig g = _Devices[i] as GenericDeviceIniFileConfig;
                if (g.Identifier == Identifier)
                {
                    cfg = g;
                    break;
                }
            }

            if (cfg != null)
            {
                for (int i = 0; i < _Categories.Count; i++)
                {
                    AutoSettingsCategory cat = _Categories[i] as AutoSettingsCategory;
                    if (cat.Categories == cfg.SettingsAssemblyGenericDeviceCategory)
                    {
                        c = cat;
                        break;
                    }
                }
            }

            if (cfg != null && c != null)
                bReturn = true;

            Category = c;
            Config = cfg;

            return bReturn;
        }

        /// <summary>
        /// Returns the category from the last ChooseCategory call, which may be null.
        /// </summary>
        public override AutoSettingsCategory GetLastChoosenCategory()
        {
            return _CurrentCategory;
        }

        public override void OnDoOverrides()
        {

        }

        /// <summary>
        /// Writing stores the selected device's values under the same keys the settings string
        /// uses. Here the limit is stored as a bool rather than "1" or "0". Reading applies values
        /// only to the selected device, so the item must be chosen before reading. A missing key
        /// leaves the current value unchanged.
        /// </summary>
        public override void Serialize(Hashtable hash, bool bWrite)
        {
            base.Serialize(hash, bWrite);

            if (bWrite == true)
            {
                if (_CurrentSelectedConfigItem != null)
                {
                    switch (_CurrentSelectedConfigItem.SettingsAssemblyGenericDeviceCategory)
                    {
                        case "emitterreceiverradio":
                            GenericDeviceEmitterReceiverWithIPAddrIniFileConfig config = _CurrentSelectedConfigItem as GenericDeviceEmitterReceiverWithIPAddrIniFileConfig;
                            hash["networkname"] = config.NetworkName;
                            hash["ipaddr"] = config.IPAddr;
                            hash["limitrange"] = config.LimitRangeToZoneLength;
                            break;
                        case "emitterreceiverlight":
                            GenericDeviceEmitterReceiverIniFileConfig config2 = _CurrentSelectedConfigItem as GenericDeviceEmitterReceiverIniFileConfig;
                            hash["limitrange"] = config2.LimitRangeToZoneLength;
                            break;
                    }
                }
            }
            else
            {
                if (_CurrentSelectedConfigItem != null)
                {
                    switch (_CurrentSelectedConfigItem.SettingsAssemblyGenericDeviceCategory)
                    {
                        case "emitterreceiverradio":

                            GenericDeviceEmitterReceiverWithIPAddrIniFileConfig config = _CurrentSelectedConfigItem as GenericDeviceEmitterReceiverWithIPAddrIniFileConfig;

                            if (hash.Contains("networkname"))
                                config.NetworkName = (string)hash["networkname"];

                            if (hash.Contains("ipaddr"))
                                config.IPAddr = (string)hash["ipaddr"];

                            if (hash.Contains("limitrange"))
                                config.LimitRangeToZoneLength = (bool)hash["limitrange"];

                            break;
                        case "emitterreceiverlight":
                            GenericDeviceEmitterReceiverIniFileConfig config2 = _CurrentSelectedConfigItem as GenericDeviceEmitterReceiverIniFileConfig;
                            if (hash.Contains("limitrange"))
                                config2.LimitRangeToZoneLength = (bool)hash["limitrange"];
                            break;
                    }
                }
            }
        }

        public override bool OpenCategoryItemSettings()
        {
            return OpenCategoryItemSettings(false);
        }

        /// <summary>
        /// With true, only the device wizard runs, through the form's OpenDefaultSettings. With
        /// false, the full dialog is shown. Categories other than radio and light return false.
        /// </summary>
        private bool OpenCategoryItemSettings(bool DefaultSettingsOnly)
        {
            bool bReturn = false;

            if (_CurrentSelectedConfigItem != null)
            {
                switch (_CurrentSelectedConfigItem.SettingsAssemblyGenericDeviceCategory)
                {
                    case "emitterreceiverradio":
                        bReturn = DoRadioEmitterReceiver(_CurrentSelectedConfigItem as GenericDeviceEmitterReceiverWithIPAddrIniFileConfig, DefaultSettingsOnly);
                        break;
                    case "emitterreceiverlight":
                        bReturn = DoLightEmitterReceiver(_CurrentSelectedConfigItem as GenericDeviceEmitterReceiverIniFileConfig, DefaultSettingsOnly);
                        break;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// The form is created even in defaults-only mode, because OpenDefaultSettings works on the
        /// config the form holds. The result is true when the wizard saved the config, or when the
        /// dialog closed with OK; Cancel gives false.
        /// </summary>
        private bool DoRadioEmitterReceiver(GenericDeviceEmitterReceiverWithIPAddrIniFileConfig Config, bool DefaultSettingsOnly)
        {
            bool bReturn = false;
            GenericRadioDeviceSettingsUC d = new GenericRadioDeviceSettingsUC(ref Config);

            if (DefaultSettingsOnly == true)
            {
                bReturn = d.OpenDefaultSettings();
            }
            else
            {
                if (d.ShowDialog() == DialogResult.OK)
                    bReturn = true;
            }

            return bReturn;
        }

        /// <summary>
        /// Follows the same path as DoRadioEmitterReceiver, using the infrared/light dialog, which
        /// edits only the range-limit flag.
        /// </summary>
        private bool DoLightEmitterReceiver(GenericDeviceEmitterReceiverIniFileConfig Config, bool DefaultSettingsOnly)
        {
            bool bReturn = false;
            GenericIREmitterReceiverSettings d = new GenericIREmitterReceiverSettings(ref Config);

            if (DefaultSettingsOnly == true)
            {
                bReturn = d.OpenDefaultSettings();
            }
            else
            {
                if (d.ShowDialog() == DialogResult.OK)
                    bReturn = true;
            }

            return bReturn;
        }

        /// <summary>
        /// Builds override entries from the selected device's current values, each starting with
        /// Active set to false. Their identifiers match the keys used by Serialize. They are placed
        /// ahead of the base class entries. A radio device adds three entries and a light device
        /// adds one.
        /// </summary>
        public override ArrayList GetAutoVariablesOverrides()
        {
            ArrayList al = base.GetAutoVariablesOverrides();
            ArrayList newal = new ArrayList();

            if (_CurrentSelectedConfigItem != null)
            {
                switch (_CurrentSelectedConfigItem.SettingsAssemblyGenericDeviceCategory)
                {
                    case "emitterreceiverradio":
                        GenericDeviceEmitterReceiverWithIPAddrIniFileConfig config = _CurrentSelectedConfigItem as GenericDeviceEmitterReceiverWithIPAddrIniFileConfig;
                        AutoVarialeSimpleText v = new AutoVarialeSimpleText();
                        v.Name = "Network Name";
                        v.Identifier = "networkname";
                        v.Text = config.NetworkName;
                        v.Active = false;
                        newal.Add(v);

                        AutoVarialeSimpleText v4 = new AutoVarialeSimpleText();
                        v4.Name = "IP Address";
                        v4.Identifier = "ipaddr";
                        v4.Text = config.IPAddr;
                        v4.Active = false;
                        newal.Add(v4);

                        AutoVarialeCheckbox v3 = new AutoVarialeCheckbox();
                        v3.Name = "Limit range to zone length";
                        v3.Identifier = "limitrange";
                        v3.Checked = config.LimitRangeToZoneLength;
                        v3.Active = false;
                        newal.Add(v3);
                        break;
                    case "emitterreceiverlight":
                        GenericDeviceEmitterReceiverIniFileConfig config2 = _CurrentSelectedConfigItem as GenericDeviceEmitterReceiverIniFileConfig;
                        AutoVarialeCheckbox v2 = new AutoVarialeCheckbox();
                        v2.Name = "Limit range to zone length";
                        v2.Identifier = "limitrange";
                        v2.Checked = config2.LimitRangeToZoneLength;
                        v2.Active = false;
                        newal.Add(v2);
                        break;
                }
            }

            newal.AddRange(al);
            return newal;
        }

        /// <summary>
        /// Opens only the device wizard, without the settings dialog.
        /// </summary>
        public override bool OpenCategoryItemDefaultSettings()
        {
            return OpenCategoryItemSettings(true);
        }
    }
}
