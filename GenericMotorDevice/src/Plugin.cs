/*
 * Offers generic motor device configs, read from GenericMotor*.ini files under the devices folder,
 * as selectable categories and items, and writes the selected config's motor values into
 * overridable variables. OnLoad scans the files once per process into static caches, then builds
 * per-instance lists from them. File-added and file-changed events update both the shared caches
 * and the instance lists. ChooseCategory builds a new settings control for the category's devices
 * and connects its change event to MakeOverride. MakeOverride also runs from OnDoOverrides and
 * when a reloaded file is the current selection. Serialize saves the selected file's path and, on
 * read, reselects its category and config.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Belrivel.PluginAutoSettings;
using Belrivel.Static;
using GenericDevicesTools;
using Belrivel.Log;

namespace GenericMotorDevice
{
    public class Plugin : AutoSettingsWithCategoryItems
    {
        /// <summary>
        /// These two lists are static, so all instances share them. They are filled only while
        /// still null, so the directory scan happens once for every instance in the process.
        /// </summary>
        private static ArrayList _CategoriesCache = null;
        private static ArrayList _DevicesCache = null;
        /// <summary>
        /// Per-instance lists: _Categories and _Devices are built from the caches, and
        /// _SelectedDevices is the subset for the chosen category that the control is filled with.
        /// </summary>
        private ArrayList _Categories;
        private ArrayList _Devices;
        private ArrayList _SelectedDevices;
        private GenericMotorDeviceSettingsUC _CurrentUC;
        private AutoSettingsCategory _CurrentCategory;
        private GenericDeviceIniFileConfig _CurrentSelectedConfigItem;

        public override void OnLoad()
        {
            _CurrentUC = null;
            _Categories = new ArrayList();
            _Devices = new ArrayList();
            _SelectedDevices = new ArrayList();

            if (_CategoriesCache == null)
            {
                _CategoriesCache = new ArrayList();
                _DevicesCache = new ArrayList();

                // Searches all subdirectories for .ini files whose names start with GenericMotor.
                string[] DirEntries = Directory.GetFiles(Folders.DevicesCoreFolder, "GenericMotor*.ini", SearchOption.AllDirectories);
                foreach (string DirEntry in DirEntries)
                {
                    // The static lists are passed by ref, so processing each file adds its parsed
                    // config and category to the shared caches.
                    ConfigManagement.ProcessINIFile<GenericDeviceMotorIniFileConfig>(DirEntry, this, ref _DevicesCache, ref _CategoriesCache, Belrivel.CommonsManaged.ActiveEntityClasses.CoreDeviceMotor, "Motor device", "genericmotor");
                }
            }
            foreach (CoreDeviceAutoSettingsCategory oLastFoundCategory in _CategoriesCache)
            {
                // Each instance gets its own category objects, built by From from the cached ones.
                CoreDeviceAutoSettingsCategory oNewCategory = CoreDeviceAutoSettingsCategory.From(this, oLastFoundCategory);
                _Categories.Add(oNewCategory);
            }
            foreach (GenericDeviceMotorIniFileConfig oLastFoundDeviceConfig in _DevicesCache)
            {
                // Each entry passes a freshly created config object to CopyTo, filled from the
                // cached one, so _Devices does not list the cache's objects themselves.
                GenericDeviceIniFileConfig oNewDeviceConfig = new GenericDeviceMotorIniFileConfig();
                oLastFoundDeviceConfig.CopyTo(ref oNewDeviceConfig);
                _Devices.Add(oNewDeviceConfig);
            }

            // Subscribes on every OnLoad. Handlers get IgnoreEvent by ref, so the first instance
            // to see an event updates the static cache and flags it; later instances update only
            // their own lists.
            AutoSettingsBridge.EventOnFileAdded += new AutoSettingsBridge.OnFileAddedHandler(OnFileAddedHandler);
            AutoSettingsBridge.EventOnFileChanged += new AutoSettingsBridge.OnFileChangedHandler(AutoSettingsBridge_EventOnFileChanged);
        }

        /// <summary>
        /// Only the first handler to see the event adds the file to the shared cache, then sets
        /// IgnoreEvent so other instances skip it. Every instance adds it to its own _Devices and
        /// _Categories, so the new device can be chosen at once.
        /// </summary>
        private void OnFileAddedHandler(ref bool IgnoreEvent, string AssemblyFilePath, string AddedFilePath)
        {
            if (IgnoreEvent == false && AssemblyFilePath.ToLower() == LoadInfo.AssemblyFileName)
            {
                ConfigManagement.ProcessINIFile<GenericDeviceMotorIniFileConfig>(AddedFilePath, this, ref _DevicesCache, ref _CategoriesCache, Belrivel.CommonsManaged.ActiveEntityClasses.CoreDeviceMotor, "Motor device", "genericmotor");
                IgnoreEvent = true;
            }
            ConfigManagement.ProcessINIFile<GenericDeviceMotorIniFileConfig>(AddedFilePath, this, ref _Devices, ref _Categories, Belrivel.CommonsManaged.ActiveEntityClasses.CoreDeviceMotor, "Motor device", "genericmotor");
        }

        private void AutoSettingsBridge_EventOnFileChanged(ref bool IgnoreEvent, string PluginShortFileName, string FileFullPath)
        {
            // Lowercased once: ReloadFile receives the lowered path, and the comparison below
            // lowers the selected config's path too, so paths match regardless of case.
            FileFullPath = FileFullPath.ToLower();
            // Only the incoming plugin name is lowercased before it is compared with
            // LoadInfo.AssemblyFileName.
            if (PluginShortFileName.ToLower() == LoadInfo.AssemblyFileName)
            {
                if (IgnoreEvent == false)
                {
                    ConfigManagement.ReloadFile(ref _DevicesCache, FileFullPath);
                    IgnoreEvent = true;
                }
                ConfigManagement.ReloadFile(ref _Devices, FileFullPath);
                // Reselects and re-applies only when the changed file is the one the current
                // control has selected. Other changes just update the lists.
                if (_CurrentUC != null)
                {
                    GenericDeviceMotorIniFileConfig DC = _CurrentUC.GetSelectedConfig();
                    if (DC != null)
                    {
                        if (DC.FilePath.ToLower() == FileFullPath)
                        {
                            // Reselects the entry with the same model name and path, then pushes
                            // whatever config that entry now holds into the overridable variables.
                            _CurrentUC.ChooseConfig(DC);
                            MakeOverride(_CurrentUC.GetSelectedConfig());
                        }
                    }
                }
            }
        }

        public override UserControl GetSettingsUC()
        {
            // Null until ChooseCategory has run, either directly or through a Serialize read.
            return _CurrentUC;
        }

        void OnConfigChangedHandler(object sender, GenericDeviceIniFileConfig NewConfig)
        {
            // The values are applied at once, then a file-changed notice for the config's path is
            // sent through the bridge under this plugin's assembly name. A config that is not a
            // motor config becomes null in the cast, and MakeOverride ignores it.
            MakeOverride(NewConfig as GenericDeviceMotorIniFileConfig);
            Belrivel.PluginAutoSettings.AutoSettingsBridge.PropageOnFilechanged(LoadInfo.AssemblyFileName, NewConfig.FilePath);
        }

        public override string GetSettingsString()
        {
            // Returns an empty string; the selection is persisted through Serialize, not through
            // this string.
            return "";
        }

        public override ArrayList GetCategories()
        {
            return _Categories;
        }

        public override bool ChooseCategory( AutoSettingsCategory Category, AutoSettingsCategoryStartupParameters Parameters)
        {
            // Passes no config, so the new control keeps its default first family and first model.
            // The private overload's result is ignored, and this method returns true in every
            // case.
            ChooseCategory( Category, null, Parameters);
            return true;
        }

        private bool ChooseCategory( AutoSettingsCategory Category, GenericDeviceMotorIniFileConfig ConfigFile, AutoSettingsCategoryStartupParameters Parameters)
        {
            bool Result = false;
            // Save current category
            _CurrentCategory = Category;

            // Only devices whose family string equals Category.Categories end up in the control. A
            // category matching no device gives an empty list, and the control then shows nothing.
            _SelectedDevices = CreateDevicesList( Category.Categories);

            // A new control replaces the previous one each time a category is chosen.
            _CurrentUC = new GenericMotorDeviceSettingsUC();
            _CurrentUC.SetPossibleDevices(_SelectedDevices);
            if (ConfigFile != null)
            {
                _CurrentUC.ChooseConfig(ConfigFile);
            }
            // The subscription comes after filling, so the automatic first selection does not
            // raise OnConfigChangedEvent. MakeOverride is therefore called directly with the
            // resulting selection.
            _CurrentUC.OnConfigChangedEvent += new ConfigChangedEventHandler(OnConfigChangedHandler);
            MakeOverride(_CurrentUC.GetSelectedConfig());
            // Clears any item stored by ChooseCategoryItem for the previous category.
            _CurrentSelectedConfigItem = null;

            Result = true;
            return Result;
        }

        /// <summary>
        /// Creates a new array list containing all devices configured in the plugin that correspond to the filter device categorie passed as parameter.
        /// </summary>
        /// <param name="CategoryFilter">The filter string</param>
        public ArrayList CreateDevicesList(string CategoryFilter)
        {
            // Comparison is exact and case-sensitive. No match yields an empty list, never null.
            ArrayList FoundDevices = new ArrayList();
            foreach (GenericDeviceIniFileConfig oDeviceConfig in _Devices)
            {
                if (oDeviceConfig.ToAutoSettingsCategoryFamilyString() == CategoryFilter)
                {
                    FoundDevices.Add(oDeviceConfig);
                }
            }

            return FoundDevices;
        }

        /// <summary>
        /// Does nothing when c is null, for example when the category has no devices. Location
        /// enums become booleans: true means after the gearbox.
        /// </summary>
        public void MakeOverride(GenericDeviceMotorIniFileConfig c)
        {
            if (c != null)
            {
                // Nine variables are written in this order, each straight from the config field
                // with no scaling.
                OverrideVariable(STDOverridableVariables.MotorMaxRotationalSpeed, c.MaxRotationalSpeed);
                OverrideVariable(STDOverridableVariables.MotorReduction, c.Reduction);
                OverrideVariable(STDOverridableVariables.MotorODOLocation, (c.OdometerLocation == Belrivel.CommonsManaged.EntityLocations.AfterGearBox ? true : false ));
                OverrideVariable(STDOverridableVariables.MotorODOTops, c.OdometerCounter);
                OverrideVariable(STDOverridableVariables.MotorMaxTorque, c.MaxTorque);
                OverrideVariable(STDOverridableVariables.MotorODOSigned, c.OdoSigned);
                OverrideVariable(STDOverridableVariables.MotorMaxTorqueLocation, (c.MaxTorqueLocation == Belrivel.CommonsManaged.EntityLocations.AfterGearBox ? true : false));
                OverrideVariable(STDOverridableVariables.MotorODOTopsEnabled, c.OdometerEnabled);
                OverrideVariable(STDOverridableVariables.MotorMaxAcceleration, c.MaxAcceleration);

            }
        }

        /// <summary>
        /// This function returns the last choosen category to allow AutoSettings and AutoLink to retain selected categorie.
        /// </summary>
        /// <returns>the last choosen category</returns>
        public override AutoSettingsCategory GetLastChoosenCategory()
        {
            return _CurrentCategory;
        }

        public override void OnDoOverrides()
        {
            // Re-applies the control's current selection. Nothing happens before a control exists,
            // and MakeOverride ignores a null selection.
            if (_CurrentUC != null)
            {
                MakeOverride(_CurrentUC.GetSelectedConfig());
            }
        }

        /// <summary>
        /// On write, both the relative and the absolute path are stored so the file can be found
        /// after the devices folder moves. A current control with no selected model writes nothing.
        /// On read, the state is restored only when no control exists yet, so an already active
        /// selection is kept.
        /// </summary>
        public override void Serialize(Hashtable hash, bool bWrite)
        {
            // The base class handles its own state first, on both read and write.
            base.Serialize(hash, bWrite);

            if (bWrite == true)
            {
                if (_CurrentUC != null && _CurrentUC.GetSelectedConfig() != null)
                {
                    GenericDeviceMotorIniFileConfig DC = _CurrentUC.GetSelectedConfig();

                    string RelativePath = "";
                    string AbsolutePath = "";
                    Tools.ComputeRelativeAndAbsoluteFromReferenceDirectory(DC.FilePath, Folders.DevicesCoreFolder, ref RelativePath, ref AbsolutePath);
                    // These keys must stay identical to the ones the read branch looks up, or
                    // saved selections cannot be restored.
                    hash["configinifile-relative"] = RelativePath;
                    hash["configinifile-absolute"] = AbsolutePath;
                }
            }
            else
            {
                if (_CurrentUC == null)
                {
                    string RelativePath = "";
                    string AbsolutePath = "";
                    if (hash.Contains("configinifile-relative"))
                    {
                        RelativePath = hash["configinifile-relative"] as string;
                    }
                    if (hash.Contains("configinifile-absolute"))
                    {
                        AbsolutePath = hash["configinifile-absolute"] as string;
                    }
                    // An empty result leaves the plugin without a control, exactly as before the
                    // read.
                    string FilePath = Tools.WhatIsTheFile(Folders.DevicesCoreFolder, RelativePath, AbsolutePath);
                    if (FilePath != "")
                    {
                        GenericDeviceMotorIniFileConfig FileItemConfig = null;
                        AutoSettingsCategory PluginSelectedCategory = null;
                        // The first config whose path matches wins. Its category is found with the
                        // same family string that CreateDevicesList filters by, so the restored
                        // control is sure to contain that config.
                        foreach (GenericDeviceMotorIniFileConfig oDeviceConfig in _Devices)
                        {
                            if (Tools.IsSamePath(oDeviceConfig.FilePath, FilePath) == true)
                            {
                                FileItemConfig = oDeviceConfig;
                                foreach (AutoSettingsCategory oPluginCategory in _Categories)
                                {
                                    if (oPluginCategory.Categories == oDeviceConfig.ToAutoSettingsCategoryFamilyString())
                                    {
                                        PluginSelectedCategory = oPluginCategory;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        if (FileItemConfig != null && PluginSelectedCategory != null)
                        {
                            // Passing the config makes the new control select that model rather
                            // than the first one.
                            ChooseCategory(PluginSelectedCategory, FileItemConfig, null);
                        }
                        else
                        {
                            // Failures are logged to the outputs message list instead of being
                            // thrown, and the plugin then stays without a control.
                            if (FileItemConfig == null)
                            {
                                MessageList ML = Logs.QueryMessageList(Logs.ClassOutputs);
                                ML.WriteLine(MessageTypes.Error, this.LoadInfo.AssemblyFileName + ": unable to find category item config associated with file " + FilePath);
                            }
                            else
                            {
                                MessageList ML = Logs.QueryMessageList(Logs.ClassOutputs);
                                ML.WriteLine(MessageTypes.Error, this.LoadInfo.AssemblyFileName + ": unable to find plugin category associated with item category " + FileItemConfig.ToAutoSettingsCategoryFamilyString());
                            }
                        }
                    }
                }
            }
        }

        public override bool OpenCategoryItemDefaultSettings()
        {
            bool Result = false;
            if (_CurrentUC != null)
            {
                // On success the wizard's edit is saved and raises the control's event, which in
                // turn applies the values through OnConfigChangedHandler.
                Result = _CurrentUC.OpenDefaultSettings();
            }
            return Result;
        }

        public override bool OpenCategoryItemSettings()
        {
            // Returns false and takes no action.
            bool Result = false;
            return Result;
        }

        /// <summary>
        /// This function chooses one of the category items
        /// </summary>
        /// <param name="ItemConfig">The device item config</param>
        /// <returns>True/False</returns>
        public override bool ChooseCategoryItem(GenericDeviceIniFileConfig ItemConfig)
        {
            bool Result = false;
            // The item is stored even when no control exists. When one does exist, it selects the
            // matching family and model.
            _CurrentSelectedConfigItem = ItemConfig;
            if (_CurrentUC != null)
            {
                _CurrentUC.ChooseConfig(ItemConfig as GenericDeviceMotorIniFileConfig);
            }
            return Result;
        }

        /// <summary>
        /// This function returns the device config items corresponding to a filtered category
        /// </summary>
        /// <returns>A list of device config</returns>
        public override ArrayList GetCategoryItems()
        {
            // The same list object the control was filled with. It is empty until a category is
            // chosen, because OnLoad starts it empty.
            return _SelectedDevices;
        }
    }
}
