/*
 * Lets the user pick one motor device config in two steps: a family list, then a model list
 * filtered by that family. It shows the chosen model's image and reports each pick through
 * OnConfigChangedEvent. SetPossibleDevices must run first, because it stores the device list that
 * the family handler reads later. Selecting family index 0 triggers Family_SelectedIndexChanged,
 * which refills Model and selects its first entry, which in turn triggers
 * Model_SelectedIndexChanged. ChooseConfig steers both lists to a given config, and
 * OpenDefaultSettings edits the selected model's config through the wizard and saves it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using GenericDevicesTools;
using WizardGenericDevices;

namespace GenericMotorDevice
{
    public partial class GenericMotorDeviceSettingsUC : UserControl
    {
        /// <summary>
        /// Raised with the selected model's config when a model becomes selected and after a
        /// successful edit. It is null until a handler subscribes, so selections made before that
        /// notify nobody.
        /// </summary>
        public event ConfigChangedEventHandler OnConfigChangedEvent;
        /// <summary>
        /// Holds the list given to SetPossibleDevices, stored without copying; the family handler
        /// filters it again on every family change.
        /// </summary>
        private ArrayList _PossibleDevices = null;

        public GenericMotorDeviceSettingsUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The shown text of a family entry is just the family string, so the matching key and the
        /// displayed text are equal.
        /// </summary>
        public string CreateFamilyTextString(GenericDeviceIniFileConfig Config)
        {
            string FamilyString = Config.ManufacturerFamily;

            return FamilyString;
        }

        public void SetPossibleDevices(ArrayList PossibleDevices)
        {
            _PossibleDevices = PossibleDevices;

            // =======================================================================================
            // ============================== FAMILY CATEGORIES ======================================
            // =======================================================================================
            ArrayList FoundFamilies = new ArrayList();
            // Each element is cast in the foreach, so every item must be a
            // GenericDeviceMotorIniFileConfig.
            foreach (GenericDeviceMotorIniFileConfig c in _PossibleDevices)
            {
                // Families keep first-seen order: configs with families A, B, A give two entries,
                // A then B.
                bool bExists = ExistsFamily(FoundFamilies, c.ManufacturerFamily);
                if (bExists == false)
                {
                    FoundFamilies.Add(c.ManufacturerFamily);
                    Family.Items.Add(new FamilyItem(c.ManufacturerFamily, CreateFamilyTextString(c)));
                }
            }
            // Setting index 0 fires Family_SelectedIndexChanged, which fills the model list. An
            // empty device list leaves both lists empty and fires nothing.
            if (Family.Items.Count != 0)
            {
                Family.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Matches the family by string, then the model by name and file path together, so two
        /// configs with the same model name in different files stay distinct. Selecting the family
        /// first rebuilds the model list before the model loop runs. If no family matches, nothing
        /// changes. If no model matches, whatever model the list already selects stays selected.
        /// </summary>
        public void ChooseConfig(GenericDeviceMotorIniFileConfig Config)
        {
            bool bFamilyExists = false;
            foreach (FamilyItem oFamilyItem in Family.Items)
            {
                if (oFamilyItem._FamilyString == Config.ManufacturerFamily)
                {
                    Family.SelectedItem = oFamilyItem;
                    bFamilyExists = true;
                    break;
                }
            }
            if (bFamilyExists == true)
            {
                foreach (ModelItem oModelItem in Model.Items)
                {
                    if (oModelItem._DeviceConfig.ManufacturerModel == Config.ManufacturerModel)
                    {
                        if (oModelItem._DeviceConfig.FilePath == Config.FilePath)
                        {
                            Model.SelectedItem = oModelItem;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Linear search using ordinal, case-sensitive string equality, so "Abc" and "abc" count as
        /// different families.
        /// </summary>
        private bool ExistsFamily(ArrayList FoundFamilies, string Family)
        {
            bool bFamilyExists = false;
            foreach(string s in FoundFamilies)
            {
                if (s == Family)
                {
                    bFamilyExists = true;
                    break;
                }
            }

            return bFamilyExists;
        }

        private void Family_SelectedIndexChanged(object sender, EventArgs e)
        {
            FamilyItem oFamilyItem = Family.SelectedItem as FamilyItem;
            // Clearing drops the previous model selection. Setting SelectedIndex to 0 below then
            // picks the first model of the new family and notifies listeners.
            Model.Items.Clear();

            foreach (GenericDeviceMotorIniFileConfig c in _PossibleDevices)
            {
                if (oFamilyItem._FamilyString == c.ManufacturerFamily)
                {
                    Model.Items.Add(new ModelItem(c, c.ManufacturerModel));
                }
            }
            if (Model.Items.Count != 0)
            {
                Model.SelectedIndex = 0;
            }
        }

        private void Model_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A negative index means no model is selected, so the picture is cleared and no event
            // is raised.
            if(Model.SelectedIndex >= 0)
            {
                ModelItem oModelItem = Model.SelectedItem as ModelItem;
                Picture.Image = oModelItem._DeviceConfig.Image;
                if (OnConfigChangedEvent != null)
                {
                    OnConfigChangedEvent(this, oModelItem._DeviceConfig);
                }
            }
            else
            {
                Picture.Image = null;
            }

        }

        private void Modify_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenDefaultSettings();
        }

        /// <summary>
        /// Returns null when no model is selected, for example when the chosen family has no
        /// models.
        /// </summary>
        public GenericDeviceMotorIniFileConfig GetSelectedConfig()
        {
            GenericDeviceMotorIniFileConfig DeviceConfig = null;

            ModelItem oModelItem = Model.SelectedItem as ModelItem;
            if (oModelItem != null)
            {
                DeviceConfig = oModelItem._DeviceConfig;
            }

            return DeviceConfig;
        }

        /// <summary>
        /// Returns false without saving when no model is selected or when the wizard reports no
        /// change.
        /// </summary>
        public bool OpenDefaultSettings()
        {
            bool Result = false;

            ModelItem oModelItem = Model.SelectedItem as ModelItem;
            if (oModelItem == null)
            {
                return Result;
            }
            // The field is passed by ref, so the wizard may replace the config object held by this
            // entry. The save and the event then use whatever object the field holds afterwards.
            Result = WizardGenericDevices.WizardGenericDevices.ModifyDevice(ref oModelItem._DeviceConfig);
            if (Result == true)
            {
                oModelItem._DeviceConfig.Save();
                if (OnConfigChangedEvent != null)
                {
                    OnConfigChangedEvent(this, oModelItem._DeviceConfig);
                }
            }

            return Result;
        }
    }

    /// <summary>
    /// Combo box entry that pairs the family key used for matching with the text the list shows
    /// through ToString.
    /// </summary>
    class FamilyItem
    {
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

    /// <summary>
    /// Combo box entry that holds a device config and its shown text. The config field is public so
    /// OpenDefaultSettings can pass it by ref.
    /// </summary>
    class ModelItem
    {
        public GenericDeviceMotorIniFileConfig _DeviceConfig;
        public string _Text;
        public ModelItem(GenericDeviceMotorIniFileConfig DeviceConfig, string Text)
        {
            _DeviceConfig = DeviceConfig;
            _Text = Text;
        }

        public override string ToString()
        {
            return _Text;
        }
    }
}
