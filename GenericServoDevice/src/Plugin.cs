/*
 * Offers servo motor device models, read from GenericServo*.ini files under the devices core
 * folder, as settings categories and items, and turns the chosen model and its editor values into
 * motor variable overrides. The INI files are parsed once into static caches shared by every
 * instance, and each OnLoad gives its instance its own copies of the categories and devices.
 * Choosing a category builds a fresh settings control over the devices of that family, and the
 * control's change events feed MakeOverride. File added and file changed events from
 * AutoSettingsBridge keep the caches and the instance lists current. Serialize stores and restores
 * the chosen file and its speed and torque values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Belrivel.Static;
using Tools = Belrivel.Static.Tools;
using GenericDevicesTools;
using Belrivel.PluginAutoSettings;
using Belrivel.Log;
using Belrivel.CommonsManaged;

namespace GenericServoDevice
{
    public class Plugin : AutoSettingsWithCategoryItems
    {
        /// <summary>
        /// Shared by all instances of the plugin. They are filled on the first OnLoad and
        /// afterwards updated only by a file event handler that still finds IgnoreEvent false.
        /// </summary>
        private static ArrayList _CategoriesCache;
        private static ArrayList _DevicesCache;

        /// <summary>
        /// Per-instance copies of the cached configs. CreateDevicesList, the reload on file change
        /// and the restore in Serialize all read this list.
        /// </summary>
        private ArrayList _Devices;
        private ArrayList _Categories;

        /// <summary>
        /// Subset of _Devices whose family string equals the current category's. It is handed to
        /// the settings control and returned by GetCategoryItems.
        /// </summary>
        private ArrayList _SelectedDevices;

        /// <summary>
        /// Null until ChooseCategory runs. Methods that read editor values either check it first
        /// or, like MakeOverride, rely on it being set.
        /// </summary>
        private GenericServoMotorDeviceSettingsUC _CurrentUC;
        private AutoSettingsCategory _CurrentCategory;

        private GenericDeviceIniFileConfig _CurrentSelectedConfigItem;

        public override void OnLoad()
        {
            _CurrentUC = null;

            _Devices = new ArrayList();
            _SelectedDevices = new ArrayList();
            _Categories = new ArrayList();

            // The null check on the static cache means the directory scan runs only on the first
            // load. Later instances reuse the parsed configs.
            if (_CategoriesCache == null)
            {
                _CategoriesCache = new ArrayList();
                _DevicesCache = new ArrayList();

                string[] pFiles =
                Directory.GetFiles(Folders.DevicesCoreFolder, "GenericServo*.ini", SearchOption.AllDirectories);
                foreach (string ConfigFilePath in pFiles)
                {
                    ConfigManagement.ProcessINIFile<GenericDeviceServoMotorIniFileConfig>(ConfigFilePath, this, ref _DevicesCache, ref _CategoriesCache,
                    ActiveEntityClasses.CoreDeviceServoMotor, "Servo Motor device", "genericservomotor");
                }
            }

            foreach (AutoSettingsCategory pItem in _CategoriesCache)
            {
                // Each cached category is passed to From together with this instance, and the
                // result goes into this instance's own list.
                CoreDeviceAutoSettingsCategory pNewCategory = CoreDeviceAutoSettingsCategory.From(this, (CoreDeviceAutoSettingsCategory)pItem);
                _Categories.Add(pNewCategory);
            }

            foreach (GenericDeviceServoMotorIniFileConfig pItem in _DevicesCache)
            {
                // A fresh object is filled by CopyTo, so the instance list holds separate config
                // objects from the shared cache.
                GenericDeviceIniFileConfig pCopy = new GenericDeviceServoMotorIniFileConfig();
                pItem.CopyTo(ref pCopy);
                _Devices.Add(pCopy);
            }

            // Every loaded instance subscribes, so one file event reaches each of them in turn.
            // The ref IgnoreEvent flag lets the first matching handler update the shared caches
            // while the rest skip that step.
            AutoSettingsBridge.EventOnFileAdded += OnFileAddedHandler;
            AutoSettingsBridge.EventOnFileChanged += new AutoSettingsBridge.OnFileChangedHandler(AutoSettingsBridge_EventOnFileChanged);
        }

        private void OnFileAddedHandler(ref bool IgnoreEvent, string AssemblyFilePath, string AddedFilePath)
        {
            if (!IgnoreEvent)
            {
                // Only the reported assembly name is lowercased before it is compared with
                // LoadInfo.AssemblyFileName.
                if (AssemblyFilePath.ToLower() == LoadInfo.AssemblyFileName)
                {
                    ConfigManagement.ProcessINIFile<GenericDeviceServoMotorIniFileConfig>(AddedFilePath, this, ref _DevicesCache, ref _CategoriesCache,
                    ActiveEntityClasses.CoreDeviceServoMotor, "Servo Motor device", "genericservomotor");

                    // Setting the flag tells the handlers that run later that the shared cache
                    // already holds this file, so it is not parsed into the cache twice.
                    IgnoreEvent = true;
                }
            }
            // Every instance also takes the file into its own lists, so the new device can be
            // chosen at once.
            ConfigManagement.ProcessINIFile<GenericDeviceServoMotorIniFileConfig>(AddedFilePath, this, ref _Devices, ref _Categories,
            ActiveEntityClasses.CoreDeviceServoMotor, "Servo Motor device", "genericservomotor");
        }

        private void AutoSettingsBridge_EventOnFileChanged(ref bool IgnoreEvent, string PluginShortFileName, string FileFullPath)
        {
            // The path is lowercased once here so that it matches the selected config's lowercased
            // path below regardless of case.
            FileFullPath = FileFullPath.ToLower();
            if (PluginShortFileName.ToLower() == LoadInfo.AssemblyFileName)
            {
                if (!IgnoreEvent)
                {
                    ConfigManagement.ReloadFile(ref _DevicesCache, FileFullPath);

                    IgnoreEvent = true;
                }

                // Each instance reloads its own copy of the file whatever the flag says, so every
                // instance list reflects the change.
                ConfigManagement.ReloadFile(ref _Devices, FileFullPath);

                if (_CurrentUC != null)
                {
                    if (_CurrentUC.GetSelectedConfig() != null)
                    {
                        // The file is re-chosen only when it is the one shown in the editor. This
                        // refreshes the control from the reloaded data and recomputes the
                        // overrides. For example, editing the selected GenericServoA.ini
                        // re-applies it, while editing any other file only reloads the lists.
                        if (_CurrentUC.GetSelectedConfig().FilePath.ToLower() == FileFullPath)
                        {
                            _CurrentUC.ChooseConfig(_CurrentUC.GetSelectedConfig());
                            MakeOverride(_CurrentUC.GetSelectedConfig());
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Returns null until ChooseCategory, directly or through a restore, has built a control.
        /// </summary>
        public override UserControl GetSettingsUC()
        {
            return _CurrentUC;
        }

        /// <summary>
        /// Applies the new model's overrides first, then passes its file to
        /// AutoSettingsBridge.PropageOnFilechanged under this plugin's assembly name, the same pair
        /// the file changed handler matches on.
        /// </summary>
        void OnConfigChangedHandler(object sender, GenericDeviceIniFileConfig NewConfig)
        {
            // A config of another type becomes null through the as cast, and MakeOverride then
            // changes nothing.
            MakeOverride(NewConfig as GenericDeviceServoMotorIniFileConfig);
            AutoSettingsBridge.PropageOnFilechanged(LoadInfo.AssemblyFileName, NewConfig.FilePath);
        }
        /// <summary>
        /// Any value change in the editor reapplies all overrides from the current selection.
        /// </summary>
        void OnVariableChangedHandler(object sender)
        {
            MakeOverride(_CurrentUC.GetSelectedConfig());
        }

        public override string GetSettingsString()
        {
            return "";
        }

        public override System.Collections.ArrayList GetCategories()
        {
            return _Categories;
        }

        public override bool ChooseCategory(AutoSettingsCategory Category, AutoSettingsCategoryStartupParameters Parameters)
        {
            // The public overload never preselects a model. Only the restore in Serialize passes a
            // config to the private overload.
            ChooseCategory(Category, null, Parameters);
            return true;
        }

        bool ChooseCategory(AutoSettingsCategory Category, GenericDeviceServoMotorIniFileConfig ConfigFile, AutoSettingsCategoryStartupParameters Parameters)
        {
            _CurrentCategory = Category;

            // Category.Categories holds the family string. Devices are matched to it in
            // CreateDevicesList by exact string equality.
            _SelectedDevices = CreateDevicesList(Category.Categories);

            // A new control is built on every call, and the handlers below are attached only to
            // this new control.
            _CurrentUC = new GenericServoMotorDeviceSettingsUC();

            _CurrentUC.SetPossibleDevices(_SelectedDevices);

            if (ConfigFile != null)
            {
                _CurrentUC.ChooseConfig(ConfigFile);
            }

            _CurrentUC.OnConfigChangedEvent += new ConfigChangedEventHandler(OnConfigChangedHandler);
            _CurrentUC.OnVariableChangedEvent += OnVariableChangedHandler;

            // Overrides are applied at once. If GetSelectedConfig returns null, for example
            // because no config was passed in, MakeOverride does nothing.
            MakeOverride(_CurrentUC.GetSelectedConfig());

            _CurrentSelectedConfigItem = null;

            return true;
        }

        public ArrayList CreateDevicesList(string CategoryFilter)
        {
            ArrayList pReturn = new ArrayList();
            foreach (GenericDeviceIniFileConfig pItem in _Devices)
            {
                // The comparison is exact and case-sensitive. If no device matches, the returned
                // list is empty and the editor offers no choices.
                if (pItem.ToAutoSettingsCategoryFamilyString() == CategoryFilter)
                {
                    pReturn.Add(pItem);
                }
            }
            return pReturn;
        }


        /// <summary>
        /// Speed, torque and the index limits come from the editor, while the two rotation flags
        /// come from the config itself, so _CurrentUC must be set whenever Config is not null. A
        /// null Config leaves every variable as it was.
        /// </summary>
        public void MakeOverride(GenericDeviceServoMotorIniFileConfig Config)
        {
            if (Config != null)
            {
                double pMaxSpeed = (double)_CurrentUC.MaxSpeed.GetValue();
                double pMaxTorque = (double)_CurrentUC.MaxTorque.GetValue();
                int pMinIndex = (int)_CurrentUC.numericUpDownMinPositionIndex.GetValue();
                int pMaxIndex = (int)_CurrentUC.numericUpDownMaxPositionIndex.GetValue();

                OverrideVariable(STDOverridableVariables.MotorMaxSpeed, pMaxSpeed);
                OverrideVariable(STDOverridableVariables.MotorMaxTorque, pMaxTorque);
                OverrideVariable(STDOverridableVariables.MotorIndexMin, pMinIndex);
                OverrideVariable(STDOverridableVariables.MotorIndexMax, pMaxIndex);
                OverrideVariable(STDOverridableVariables.MotorContinuousRotation, Config.ContinuousRotationEnabled);
                OverrideVariable(STDOverridableVariables.MotorMaintainAbsoluteAngle, Config.MaintainsAbsoluteAngle);
            }
        }

        public override AutoSettingsCategory GetLastChoosenCategory()
        {
            return _CurrentCategory;
        }

        /// <summary>
        /// The host calls this to reapply overrides. Without a control there are no editor values,
        /// so nothing is applied.
        /// </summary>
        public override void OnDoOverrides()
        {
            if (_CurrentUC != null)
            {
                MakeOverride(_CurrentUC.GetSelectedConfig());
            }
        }

        /// <summary>
        /// Saving needs a live editor with a chosen model; restoring only happens while no editor
        /// exists, so a load never overwrites a choice already made in this session.
        /// </summary>
        public override void Serialize(Hashtable hash, bool bWrite)
        {
            base.Serialize(hash, bWrite);

            if (bWrite)
            {
                // Nothing is written when no control exists or no model is chosen.
                if (_CurrentUC != null && _CurrentUC.GetSelectedConfig() != null)
                {
                    // the values we write
                    GenericDeviceServoMotorIniFileConfig pSelectedConfig = _CurrentUC.GetSelectedConfig();

                    string pRelative = "";
                    string pAbsolute = "";

                    // Both forms are stored so the file can later be found either relative to the
                    // devices core folder or by its full path.
                    Tools.ComputeRelativeAndAbsoluteFromReferenceDirectory(pSelectedConfig.FilePath, Folders.DevicesCoreFolder, ref pRelative, ref pAbsolute);

                    hash["configinifile-relative"] = pRelative;
                    hash["configinifile-absolute"] = pAbsolute;

                    double pMaxSpeed = (double)_CurrentUC.MaxSpeed.GetValue();
                    double pMaxTorque = (double)_CurrentUC.MaxTorque.GetValue();

                    // Only speed and torque are stored. The index limits are not part of the saved
                    // state.
                    hash["overridden_maxtorque"] = pMaxTorque;
                    hash["overridden_maxspeed"] = pMaxSpeed;
                }
            }
            else
            {
                if (_CurrentUC == null)
                {
                    // a restore was asked

                    string pRelative = "";
                    string pAbsolute = "";

                    if (hash.Contains("configinifile-relative"))
                    {
                        pRelative = hash["configinifile-relative"] as string;
                    }
                    if (hash.Contains("configinifile-absolute"))
                    {
                        pAbsolute = hash["configinifile-absolute"] as string;
                    }

                    // try to associate the file with our dtabase and then search for it
                    string pTheFile = Tools.WhatIsTheFile(Folders.DevicesCoreFolder, pRelative, pAbsolute);

                    // An empty result is treated as a file that was not found, and nothing is
                    // restored.
                    if (pTheFile != "")
                    {
                        // real fullpath file

                        GenericDeviceServoMotorIniFileConfig pFoundConfig = null;
                        AutoSettingsCategory pFoundCategory = null;

                        foreach (GenericDeviceServoMotorIniFileConfig pItem in _Devices)
                        {
                            // Matching goes through Tools.IsSamePath. The first device with that
                            // file is taken and the search stops.
                            if (Tools.IsSamePath(pItem.FilePath, pTheFile))
                            {
                                pFoundConfig = pItem;

                                // find the category 

                                foreach (AutoSettingsCategory pCategory in _Categories)
                                {
                                    // The category is the first whose Categories string equals the
                                    // device's family string, the same rule CreateDevicesList
                                    // uses.
                                    if (pCategory.Categories == pItem.ToAutoSettingsCategoryFamilyString())
                                    {
                                        pFoundCategory = pCategory;
                                        break;
                                    }
                                }
                                break;
                            }
                        }

                        if (pFoundConfig != null && pFoundCategory != null)
                        {
                            // This builds the control, selects the model and makes overrides
                            // before the saved speed and torque are written into the control
                            // below.
                            ChooseCategory(pFoundCategory, pFoundConfig, null);

                            if (hash.Contains("overridden_maxtorque"))
                            {
                                // The stored values are unboxed as double, the type the write
                                // branch stored under these keys.
                                _CurrentUC.MaxTorque.SetValue((double)hash["overridden_maxtorque"]);
                            }

                            if (hash.Contains("overridden_maxspeed"))
                            {
                                _CurrentUC.MaxSpeed.SetValue((double)hash["overridden_maxspeed"]);
                            }

                        }
                        else
                        {
                            // Each failure is logged to the outputs message list rather than
                            // thrown. The plugin then stays without a control.
                            if (pFoundConfig == null)
                            {
                                MessageList pMessageList = Logs.QueryMessageList(Logs.ClassOutputs);
                                pMessageList.WriteLine(MessageTypes.Error, LoadInfo.AssemblyFileName + ": unable to find category item config associated with file " + pTheFile);
                            }
                            else if (pFoundCategory == null)
                            {
                                MessageList pMessageList = Logs.QueryMessageList(Logs.ClassOutputs);
                                pMessageList.WriteLine(MessageTypes.Error, LoadInfo.AssemblyFileName + ": unable to find plugin category associated with item category " + pFoundConfig.ToAutoSettingsCategoryFamilyString());
                            }
                        }
                    }
                }
            }
        }

        public override bool OpenCategoryItemDefaultSettings()
        {
            bool bReturn = false;
            if (_CurrentUC != null)
            {
                // Delegates to the control. Returns false when no category has been chosen yet.
                bReturn = _CurrentUC.OpenDefaultSettings();
            }
            return bReturn;
        }

        public override bool OpenCategoryItemSettings()
        {
            bool bReturn = false;

            // no specific settings for categories

            return bReturn;
        }

        public override bool ChooseCategoryItem(GenericDeviceIniFileConfig ItemConfig)
        {
            bool bReturn = false;

            // The item is remembered even when no control exists. A config of another type reaches
            // ChooseConfig as null because of the as cast.
            _CurrentSelectedConfigItem = ItemConfig;

            if (_CurrentUC != null)
            {
                _CurrentUC.ChooseConfig(ItemConfig as GenericDeviceServoMotorIniFileConfig);
            }

            return bReturn;
        }

        public override ArrayList GetCategoryItems()
        {
            // Returns the list from the last ChooseCategory. Before that it is the empty list
            // created in OnLoad.
            return _SelectedDevices;
        }
    }
}
