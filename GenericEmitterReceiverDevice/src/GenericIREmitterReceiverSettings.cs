/*
 * A dialog that edits the "limit range to zone length" flag of one emitter/receiver config object.
 * The constructor that takes a config copies the flag into the checkbox. OK writes the checkbox
 * back into that same object and closes with DialogResult.OK. Cancel closes without touching it.
 * The link runs the device wizard through OpenDefaultSettings, which saves the config to its file
 * only when the wizard returns true. Plugin also calls OpenDefaultSettings directly, without ever
 * showing the form.
 */
using GenericDevicesTools;
using System;
using System.Windows.Forms;

namespace GenericEmitterReceiverDevice
{
    public partial class GenericIREmitterReceiverSettings : Form
    {
        private GenericDeviceEmitterReceiverIniFileConfig _Config = null;

        public GenericIREmitterReceiverSettings()
        {
            InitializeComponent();
            // The designer text "(*) :" stays as a prefix, and the shared note is appended after
            // it.
            labelOverrides.Text += Belrivel.Strings.SettingsCanBeOverriden;
        }

        public GenericIREmitterReceiverSettings(ref GenericDeviceEmitterReceiverIniFileConfig Config)
        {
            // The field holds the caller's object, so the assignment made in OK_Click is seen by
            // the caller.
            _Config = Config;
            InitializeComponent();
            labelOverrides.Text += Belrivel.Strings.SettingsCanBeOverriden;
            LimitRangeToZoneLength.Checked = _Config.LimitRangeToZoneLength;
        }

        private void ModifyDefaults_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The form shows the new default, so OK keeps it.
            if (OpenDefaultSettings() == true)
                LimitRangeToZoneLength.Checked = _Config.LimitRangeToZoneLength;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            _Config.LimitRangeToZoneLength = LimitRangeToZoneLength.Checked;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void CANCEL_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Returns true only when the wizard reports success, in which case the config is saved
        /// first. Otherwise it returns false and nothing is written to disk.
        /// </summary>
        public bool OpenDefaultSettings()
        {
            bool bReturn = false;

            if (WizardGenericDevices.WizardGenericDevices.ModifyDevice(ref _Config) == true)
            {
                _Config.Save();
                bReturn = true;
            }

            return bReturn;
        }
    }
}
