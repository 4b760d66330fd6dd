/*
 * Offers distance-device models read from "GenericDistance*.ini" files under the core devices
 * folder, grouped into categories, and applies the chosen model's detection length as variable
 * overrides. Plugin parses the files once into static caches shared by all its instances. Each
 * instance then builds its own device and category lists from those caches. When a category is
 * chosen, Plugin filters its devices by family string and hands them to a new settings control,
 * which fills Family and Model drop-downs and raises OnConfigChangedEvent when a model is picked
 * or edited; Plugin answers by overriding variables and broadcasting the file change through
 * AutoSettingsBridge. Serialize stores the selected model's ini path, and on read finds the
 * matching device and category to rebuild the control, while Instance provides the factory and
 * class strings.
 */
using System;
using System.Collections.Generic;

using System.Collections;
using System.Windows.Forms;

using Belrivel.CommonsManaged;
using Belrivel.Static;
using Tools = Belrivel.Static.Tools;
using Belrivel.Log;

using Belrivel.PluginAutoSettings;
using GenericDevicesTools;
using WizardGenericDevices;
using System.IO;

namespace GenericDistanceDevice
{
    public class Plugin : AutoSettingsWithCategoryItems
    {
        /// <summary>
        /// Static caches shared by every Plugin instance; filled on the first OnLoad and later
        /// updated by the file added and changed handlers, and each instance builds its own lists
        /// from them.
        /// </summary>
        private static ArrayList _CategoriesCache=null;
        private static ArrayList _DevicesCache = null;

        /// <summary>
        /// Per-instance categories, rebuilt from the cache on each OnLoad.
        /// </summary>
        private ArrayList _Categories = null;
        /// <summary>
        /// Per-instance device list holding new config objects that CopyTo fills from the cached
        /// ones, rather than the cached objects themselves.
        /// </summary>
        private ArrayList _Devices = null;
        /// <summary>
        /// Subset of _Devices whose family string equals the current category's; returned by
        /// GetCategoryItems and given to the control as its possible devices.
        /// </summary>
        private ArrayList _SelectedDevices = null;
        /// <summary>
        /// Null until ChooseCategory runs; each category choice replaces it with a freshly built
        /// control.
        /// </summary>
        private GenericDistanceDeviceSettingsUC _CurrentUC = null;
        private AutoSettingsCategory _CurrentCategory = null;

        /// <summary>
        /// Last item passed to ChooseCategoryItem; reset to null whenever a category is chosen.
        /// </summary>
        private GenericDeviceIniFileConfig _CurrentSelectedConfigItem;


        public override void OnLoad()
        {
            // Per-instance state starts empty on each load, while the static caches keep whatever
            // earlier loads and events put in them.
            _CurrentUC = null;
            _Categories = new ArrayList();
            _Devices = new ArrayList();
            _SelectedDevices = new ArrayList();

            // Only the first load scans the folder; later loads reuse the cached parse, so files
            // added afterwards reach the caches only through OnFileAddedHandler.
            if (_CategoriesCache == null)
            {
                _CategoriesCache = new ArrayList();
                _DevicesCache = new ArrayList();
                string[] files;
                // AllDirectories makes subfolders of the core devices folder count as well.
                files = System.IO.Directory.GetFiles(Folders.DevicesCoreFolder, "GenericDistance*.ini", SearchOption.AllDirectories);
                foreach (string s in files)
                    ConfigManagement.ProcessINIFile<GenericDeviceDistanceIniFileConfig>(s, this, ref _DevicesCache, ref _CategoriesCache,
                        ActiveEntityClasses.CoreDeviceRayDistance,
                        "Distance device",
                        "genericdistance");
            }
            // Each cached category is rebound to this plugin through From before being added to
            // the instance list.
            foreach (CoreDeviceAutoSettingsCategory cat in _CategoriesCache)
                _Categories.Add(CoreDeviceAutoSettingsCategory.From(this, cat));

            GenericDeviceIniFileConfig copy;
            // Each cached entry gets its own new object, so later reloads of this instance's list
            // work on these objects and not on the cache entries.
            foreach (GenericDeviceDistanceIniFileConfig config in _DevicesCache)
            {
                copy = new GenericDeviceDistanceIniFileConfig();
                config.CopyTo(ref copy);
                _Devices.Add(copy);
            }

            // Subscribing here lets this instance keep its lists in step with ini files that are
            // added or changed while it is loaded.
            AutoSettingsBridge.EventOnFileAdded += new AutoSettingsBridge.OnFileAddedHandler(OnFileAddedHandler);
            AutoSettingsBridge.EventOnFileChanged += new AutoSettingsBridge.OnFileChangedHandler(AutoSettingsBridge_EventOnFileChanged);
        }

        private void OnFileAddedHandler(ref bool IgnoreEvent, string AssemblyFilePath, string AddedFilePath)
        {
            // Only files added for this plugin's assembly are parsed into the shared caches, and
            // only once across instances, because IgnoreEvent is set after the first one handles
            // it. Every instance also takes the file into its own lists.
            if (!IgnoreEvent && AssemblyFilePath.ToLower() == LoadInfo.AssemblyFileName)
            {
                ConfigManagement.ProcessINIFile<GenericDeviceDistanceIniFileConfig>(AddedFilePath, this, ref _DevicesCache, ref _CategoriesCache,
                        ActiveEntityClasses.CoreDeviceRayDistance,
                        "Distance device",
                        "genericdistance");
                IgnoreEvent = true;
            }
            ConfigManagement.ProcessINIFile<GenericDeviceDistanceIniFileConfig>(AddedFilePath, this, ref _Devices, ref _Categories,
                    ActiveEntityClasses.CoreDeviceRayDistance,
                    "Distance device",
                    "genericdistance");
        }
        /// <summary>
        /// Reloads a changed ini file in the shared cache once, then in this instance's list, and
        /// refreshes the control if it is showing that file.
        /// </summary>
        void AutoSettingsBridge_EventOnFileChanged(ref bool IgnoreEvent, string PluginShortFileName, string FileFullPath)
        {
            // Lower-cased once so the later path comparison ignores case; for example
            // "C:\Dev\A.ini" matches a selected config at "c:\dev\a.ini".
            FileFullPath = FileFullPath.ToLower();
            if (PluginShortFileName.ToLower() == LoadInfo.AssemblyFileName)
            {
                // IgnoreEvent becomes true after the first handler, so the static cache is
                // reloaded once per change while every instance still reloads its own list.
                if (!IgnoreEvent)
                {
                    ConfigManagement.ReloadFile(ref _DevicesCache, FileFullPath);
                    IgnoreEvent = true;
                }
                ConfigManagement.ReloadFile(ref _Devices, FileFullPath);

                if (_CurrentUC != null && _CurrentUC.GetSelectedConfig() != null
                    && _CurrentUC.GetSelectedConfig().FilePath.ToLower() == FileFullPath)
                {
                    // Re-choosing the current selection re-syncs the drop-downs after the reload,
                    // and the overrides are then reapplied from it.
                    _CurrentUC.ChooseConfig(_CurrentUC.GetSelectedConfig());
                    MakeOverride(_CurrentUC.GetSelectedConfig());
                }
            }
        }
        public override System.Windows.Forms.UserControl GetSettingsUC()
        {
            return _CurrentUC;
        }

        /// <summary>
        /// Runs when the control selects or edits a model: applies that model's overrides, then
        /// broadcasts its file as changed under this assembly's name.
        /// </summary>
        private void OnConfigChangedHandler(object sender, GenericDeviceIniFileConfig NewConfig)
        {
            MakeOverride(NewConfig as GenericDeviceDistanceIniFileConfig);
            AutoSettingsBridge.PropageOnFilechanged(LoadInfo.AssemblyFileName, NewConfig.FilePath);
        }



        public override string GetSettingsString()
        {
            string strRes = "";
            return strRes;
        }
        /// <summary>
        /// Gives the selected model's ini path, or an empty string when there is no control or no
        /// selected model.
        /// </summary>
        public override string GetConfigurationFile()
        {
            string sConfigFile = "";
            if (_CurrentUC != null && _CurrentUC.GetSelectedConfig() != null)
            {
                sConfigFile = _CurrentUC.GetSelectedConfig().FilePath;
            }
            return sConfigFile;
        }
        public override ArrayList GetCategories()
        {
            return _Categories;
        }
        public override bool ChooseCategory(AutoSettingsCategory Category, AutoSettingsCategoryStartupParameters Parameters)
        {
            // Passing no config leaves the control on the first family and first model that
            // SetPossibleDevices selects.
            this.ChooseCategory(Category, null, Parameters);
            return true;
        }

        private bool ChooseCategory(AutoSettingsCategory Category, GenericDeviceDistanceIniFileConfig ConfigFile,
            AutoSettingsCategoryStartupParameters Parameters)
        {
            _CurrentCategory = Category;
            // Category.Categories holds the family string that device entries are matched against.
            _SelectedDevices = CreateDevicesList(Category.Categories);
            _CurrentUC = new GenericDistanceDeviceSettingsUC();
            _CurrentUC.SetPossibleDevices(_SelectedDevices);
            if (ConfigFile != null)
                _CurrentUC.ChooseConfig(ConfigFile);
            // The handler is attached only after the devices and the optional config are set, so
            // the selections made during setup do not reach OnConfigChangedHandler; MakeOverride
            // is called directly afterwards instead.
            _CurrentUC.OnConfigChangedEvent += new ConfigChangedEventHandler(OnConfigChangedHandler);
            MakeOverride(_CurrentUC.GetSelectedConfig());
            _CurrentSelectedConfigItem = null;
            return true;
        }


        /// <summary>
        /// Keeps each device whose family string is exactly equal, with case counted, to the
        /// filter; gives an empty list when none match.
        /// </summary>
        private ArrayList CreateDevicesList(string CategoryFilter)
        {
            ArrayList res = new ArrayList();
            foreach (GenericDeviceIniFileConfig cfg in _Devices)
            {
                if (cfg.ToAutoSettingsCategoryFamilyString() == CategoryFilter)
                    res.Add(cfg);
            }
            return res;
        }

        public void MakeOverride(GenericDeviceDistanceIniFileConfig c)
        {
            // A null config, as when no model is selected, leaves the overrides untouched;
            // otherwise custom detection length is switched on and set to the config's Length.
            if (c != null)
            {
                OverrideVariable(STDOverridableVariables.DistanceUseCustomDetectionLength, true);
                OverrideVariable(STDOverridableVariables.DistanceCustomDetectionLength, c.Length);
            }
        }

        public override AutoSettingsCategory GetLastChoosenCategory()
        {
            return _CurrentCategory;
        }

        public override void OnDoOverrides()
        {
            // Reapplies the overrides from the current selection each time overrides are
            // requested.
            if (_CurrentUC != null)
                MakeOverride(_CurrentUC.GetSelectedConfig());
           
        }


        public override void Serialize(Hashtable hash, bool bWrite)
        {
            // Base state is handled first in both directions; the ini path keys are written or
            // read only after it.
            base.Serialize(hash, bWrite);
            if (bWrite)
            {
                // A control with no selected model writes nothing.
                if (_CurrentUC != null && _CurrentUC.GetSelectedConfig() != null)
                {
                    GenericDeviceDistanceIniFileConfig c = _CurrentUC.GetSelectedConfig();
                    string relative = "";
                    string absolute = "";
                    // Both a path relative to the core devices folder and an absolute path are
                    // stored, and WhatIsTheFile takes both on read to resolve the file.
                    Tools.ComputeRelativeAndAbsoluteFromReferenceDirectory(c.FilePath,
                        Folders.DevicesCoreFolder,
                        ref relative, ref absolute);
                    hash["configinifile-relative"] = relative;
                    hash["configinifile-absolute"] = absolute;
                }
            }
            else
            {
                // Reading restores a selection only while no control exists, so a plugin that
                // already has a chosen category keeps it.
                if (_CurrentUC == null)
                {
                    string relative = "";
                    string absolute = "";
                    // A missing key leaves the empty string; a stored value that is not a string
                    // becomes null through the as cast.
                    if (hash.Contains("configinifile-relative"))
                        relative = hash["configinifile-relative"] as string;
                    if (hash.Contains("configinifile-absolute"))
                        absolute = hash["configinifile-absolute"] as string;
                    string filename = Tools.WhatIsTheFile(Folders.DevicesCoreFolder, relative, absolute);
                    // An empty result means no file was resolved; nothing is selected and nothing
                    // is logged.
                    if (filename != "")
                    {
                        //now try to find the corresponding device configuration
                        GenericDeviceDistanceIniFileConfig config = null;
                        AutoSettingsCategory cat = null;
                        // The first device with the same path wins, and its category is the first
                        // whose Categories string equals that device's family string.
                        foreach (GenericDeviceDistanceIniFileConfig d in _Devices)
                        {
                            if (Tools.IsSamePath(d.FilePath, filename))
                            {
                                config = d;
                                foreach (AutoSettingsCategory c in _Categories)
                                    if (c.Categories == d.ToAutoSettingsCategoryFamilyString())
                                    {
                                        cat = c;
                                        break;
                                    }
                                break;
                            }
                        }
                        // The control is rebuilt only when both are found; otherwise an error is
                        // logged and _CurrentUC stays null.
                        if (config != null && cat != null)
                        {
                            //found both
                            ChooseCategory(cat, config, null);
                        }
                        else
                        {
                            // cat is searched only after config is found, so a null config also
                            // means a null cat and this branch covers the missing device case.
                            if (config == null)
                            {
                                Belrivel.Log.MessageList messages = Belrivel.Log.Logs.QueryMessageList(Belrivel.Log.Logs.ClassOutputs);
                                messages.WriteLine(MessageTypes.Error, LoadInfo.AssemblyFileName + ": unable to find category item config associated with file " + filename);
                            }
                            else if (cat == null)
                            {
                                Belrivel.Log.MessageList messages = Belrivel.Log.Logs.QueryMessageList(Belrivel.Log.Logs.ClassOutputs);
                                messages.WriteLine(MessageTypes.Error,
                                    LoadInfo.AssemblyFileName + ": unable to find plugin category associated with item category "
                                    + config.ToAutoSettingsCategoryFamilyString());
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the edit wizard for the selected model through the control; false when there is no
        /// control or the wizard does not report a change.
        /// </summary>
        public override bool OpenCategoryItemDefaultSettings()
        {
            bool res = false;
            if (_CurrentUC != null)
            {
                res = _CurrentUC.OpenDefaultSettings();
            }
            return res;

        }
        public override bool OpenCategoryItemSettings()
        {
            bool res = false;
            return res;
        }

        public override bool ChooseCategoryItem(GenericDeviceIniFileConfig ItemConfig)
        {
            bool res = false;
            // The item is remembered even without a control; with one, the control selects the
            // item's family and model, and the result stays false.
            _CurrentSelectedConfigItem = ItemConfig;
            if (_CurrentUC != null)
                _CurrentUC.ChooseConfig(ItemConfig as GenericDeviceDistanceIniFileConfig);
            return res;
        }

        /// <summary>
        /// Get the list of all elements that ostack auto settings console can use.
        /// Each element of this ArrayList is a reference to an instance of 
        /// GenericDeviceIniFileConfig
        /// </summary>
        /// <returns></returns>
        public override ArrayList GetCategoryItems()
        {
            return _SelectedDevices;
        }
    }
    /// <summary>
    /// Two-level picker: Family lists each distinct family of the possible devices once, Model
    /// lists the devices of the chosen family, and choosing a model shows its image and raises
    /// OnConfigChangedEvent.
    /// </summary>
    public class GenericDistanceDeviceSettingsUC : System.Windows.Forms.UserControl
    {

        #region test
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.LinkLabel Modify;
        private System.Windows.Forms.PictureBox Picture;
        private System.Windows.Forms.ComboBox Model;
        private System.Windows.Forms.ComboBox Family;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Set by SetPossibleDevices and scanned again on every family change to refill the model
        /// list.
        /// </summary>
        private ArrayList _PossibleDevices = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.Modify = new System.Windows.Forms.LinkLabel();
            this.Picture = new System.Windows.Forms.PictureBox();
            this.Model = new System.Windows.Forms.ComboBox();
            this.Family = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.Picture)).BeginInit();
            this.SuspendLayout();
            // 
            // Modify
            // 
            this.Modify.AutoSize = true;
            this.Modify.Location = new System.Drawing.Point(3, 101);
            this.Modify.Name = "Modify";
            this.Modify.Size = new System.Drawing.Size(38, 13);
            this.Modify.TabIndex = 2;
            this.Modify.TabStop = true;
            this.Modify.Text = "Modify";
            this.Modify.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Modify_LinkClicked);
            // 
            // Picture
            // 
            this.Picture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Picture.Location = new System.Drawing.Point(89, 57);
            this.Picture.Name = "Picture";
            this.Picture.Size = new System.Drawing.Size(96, 96);
            this.Picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.Picture.TabIndex = 8;
            this.Picture.TabStop = false;
            // 
            // Model
            // 
            this.Model.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Model.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Model.FormattingEnabled = true;
            this.Model.Location = new System.Drawing.Point(46, 28);
            this.Model.Name = "Model";
            this.Model.Size = new System.Drawing.Size(141, 21);
            this.Model.TabIndex = 1;
            this.Model.SelectedIndexChanged += new System.EventHandler(this.Model_SelectedIndexChanged);
            // 
            // Family
            // 
            this.Family.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Family.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Family.FormattingEnabled = true;
            this.Family.Location = new System.Drawing.Point(46, 2);
            this.Family.Name = "Family";
            this.Family.Size = new System.Drawing.Size(141, 21);
            this.Family.TabIndex = 0;
            this.Family.SelectedIndexChanged += new System.EventHandler(this.Family_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Model:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Family:";
            // 
            // GenericDistanceDeviceSettingsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Modify);
            this.Controls.Add(this.Picture);
            this.Controls.Add(this.Model);
            this.Controls.Add(this.Family);
            this.Name = "GenericDistanceDeviceSettingsUC";
            this.Size = new System.Drawing.Size(190, 159);
            ((System.ComponentModel.ISupportInitialize)(this.Picture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        //---------------------------------------------------------------
        //	event OnConfigChangedEvent
        //---------------------------------------------------------------
        public event ConfigChangedEventHandler OnConfigChangedEvent;


        // holds family string and text
        private class FamilyItem
        {
            /// <summary>
            /// Key compared with ManufacturerFamily when selecting; the drop-down displays _Text
            /// through ToString.
            /// </summary>
            public string _FamilyString;
            public string _Text;
            public FamilyItem(string FamilyString, string Text)
            {
                _FamilyString = FamilyString;
                _Text = Text;
            }
            public override string ToString()
            {
                return _Text;
            }
        }
        // holds settings and text
        private class ModelItem
        {
            /// <summary>
            /// GetSelectedConfig returns this same object, so a config replaced or edited through
            /// OpenDefaultSettings is what later callers see.
            /// </summary>
            public GenericDeviceDistanceIniFileConfig _DeviceConfig;
            public string _Text;
            public ModelItem(GenericDeviceDistanceIniFileConfig DeviceConfig, string Text)
            {
                _DeviceConfig = DeviceConfig;
                _Text = Text;
            }
            public override string ToString()
            {
                return _Text;
            }
        }

        // construction
        public GenericDistanceDeviceSettingsUC()
        {
            // call init form
            InitializeComponent();
        }

        //*****************************************************************
        public string CreateFamilyTextString(GenericDeviceIniFileConfig Config)
        {
            return Config.ManufacturerFamily;
        }
        // ******************************************************************
        public void SetPossibleDevices(ArrayList PossibleDevices)
        {
            // Families are added in first-seen order, each once; devices with families A, B, A
            // give the items A and B. Setting index 0 fires Family_SelectedIndexChanged, which
            // fills the models and selects the first.
            _PossibleDevices = PossibleDevices;
            ArrayList foundFamilies = new ArrayList();
            foreach (GenericDeviceDistanceIniFileConfig dev in _PossibleDevices)
            {
                if (!ExistsFamily(foundFamilies, dev.ManufacturerFamily))
                {
                    foundFamilies.Add(dev.ManufacturerFamily);
                    Family.Items.Add(new FamilyItem(dev.ManufacturerFamily, CreateFamilyTextString(dev)));
                }
            }
            if (Family.Items.Count != 0)
                Family.SelectedIndex = 0;

        }

        // ******************************************************************
        public void ChooseConfig(GenericDeviceDistanceIniFileConfig Config)
        {
            bool res = false;
            // Choosing the family first refills Model through Family_SelectedIndexChanged; if no
            // family matches, the current selection stays as it was.
            foreach (FamilyItem item in Family.Items)
            {
                if (item._FamilyString == Config.ManufacturerFamily)
                {
                    Family.SelectedItem = item;
                    res = true;
                    break;
                }
            }
            if (res)
            {
                foreach (ModelItem item in Model.Items)
                {
                    // Matching on both model name and file path keeps two files with the same
                    // model name apart.
                    if (item._DeviceConfig.ManufacturerModel == Config.ManufacturerModel
                         && item._DeviceConfig.FilePath == Config.FilePath)
                    {
                        Model.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        // ******************************************************************
        private bool ExistsFamily(ArrayList FoundFamilies, string Family)
        {
            // Linear search with exact, case-sensitive string equality.
            bool res = false;
            foreach (string s in FoundFamilies)
            {
                if (s == Family)
                {
                    res = true;
                    break;
                }

            }
            return res;
        }
        // ******************************************************************
        public GenericDeviceDistanceIniFileConfig GetSelectedConfig()
        {
            // Null when Model has no selected item, for example when the list is empty.
            GenericDeviceDistanceIniFileConfig res = null;
            ModelItem item = Model.SelectedItem as ModelItem;
            if (item != null)
                res = item._DeviceConfig;
            return res;
        }
        // ******************************************************************
        private void Family_SelectedIndexChanged(object sender, EventArgs e)
        {
            FamilyItem item = Family.SelectedItem as FamilyItem;
            // The model list is rebuilt on every family change; selecting index 0 fires
            // Model_SelectedIndexChanged, which shows the image and raises the change event.
            Model.Items.Clear();
            foreach (GenericDeviceDistanceIniFileConfig dev in _PossibleDevices)
            {
                if (item._FamilyString == dev.ManufacturerFamily)
                {
                    Model.Items.Add(new ModelItem(dev, dev.ManufacturerModel));
                }
            }
            if (Model.Items.Count != 0)
                Model.SelectedIndex = 0;
        }

        // ******************************************************************
        private void Model_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected: the picture is cleared and no event is
            // raised.
            if (Model.SelectedIndex >= 0)
            {
                ModelItem item = Model.SelectedItem as ModelItem;
                Picture.Image = item._DeviceConfig.Image;
                if (OnConfigChangedEvent != null)
                    OnConfigChangedEvent(this, item._DeviceConfig);
            }
            else
            {
                Picture.Image = null;
            }
        }
        // ******************************************************************
        // ******************************************************************
        private void Modify_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenDefaultSettings();
        }

        public bool OpenDefaultSettings()
        {
            bool res = false;
            ModelItem item = Model.SelectedItem as ModelItem;
            // The wizard gets the item's config by ref, so it may replace the object held by the
            // item; the config is saved and broadcast only when the wizard returns true.
            if (WizardGenericDevices.WizardGenericDevices.ModifyDevice(ref item._DeviceConfig))
            {
                item._DeviceConfig.Save();
                if (OnConfigChangedEvent != null)
                    OnConfigChangedEvent(this, item._DeviceConfig);
                res = true;
            }
            return res;
        }
    }



    //***************************************************************************************
    // Main entry point
    public class Instance
    {
        /// <summary>
        /// Both handles are ignored; each call makes a new Plugin, and all such plugins share the
        /// static caches.
        /// </summary>
        public static object CreateInstance(ulong renderHandle, ulong nodeHandle)
        {
            AutoSettings plugin = new Plugin();
            return plugin;
        }
        public static string GetClass()
        {
            // Class and service strings the host reads to identify this plugin as a configurable
            // device plugin.
            return STDClasses.ClassConfigurablePlugin;
        }
        public static string GetClassService()
        {
            return STDClasses.ClassServiceConfigurablePluginDevice;
        }
    };

}
