/*
 * A dialog for radio emitter/receiver configs that edits the default network name and the
 * range-limit flag. The constructor copies both values from the config into the controls. It
 * enables the name box only for the norms named in the comment below. OK copies the controls back
 * into the caller's config object and closes with DialogResult.OK, while Cancel leaves the object
 * as it was. The defaults link goes through OpenDefaultSettings, which runs the device wizard and
 * saves the config file when the wizard succeeds, then reloads both controls.
 */
using GenericDevicesTools;
using System;
using System.Windows.Forms;
using Belrivel.CommonsManaged;
using Win32Calls;

namespace GenericEmitterReceiverDevice
{
    public partial class GenericRadioDeviceSettingsUC : Form
    {
        private GenericDeviceEmitterReceiverWithIPAddrIniFileConfig _Config = null;

        public GenericRadioDeviceSettingsUC()
        {
            InitializeComponent();
            labelOverrides.Text += Belrivel.Strings.SettingsCanBeOverriden;
        }

        public GenericRadioDeviceSettingsUC(ref GenericDeviceEmitterReceiverWithIPAddrIniFileConfig Config)
        {
            _Config = Config;
            InitializeComponent();
            labelOverrides.Text += Belrivel.Strings.SettingsCanBeOverriden;

            // The name is filled in before the enable check, so a read-only box still shows the
            // current value.
            DefaultNetworkName.Text = Config.NetworkName;

            // The network name can only be edited for the Bluetooth and 802.11 norms; for any
            // other norm the box shows the value but stays read-only.
            if (_Config.Norm == EmitterReceiverNorms._Bluetooth || _Config.Norm == EmitterReceiverNorms._80211)
                DefaultNetworkName.Enabled = true;
            else
                DefaultNetworkName.Enabled = false;

            LimitRangeToZoneLength.Checked = _Config.LimitRangeToZoneLength;
        }

        private void ModifyDefaults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The form shows the new defaults, so OK keeps them.
            if (OpenDefaultSettings() == true)
            {
                DefaultNetworkName.Text = _Config.NetworkName;
                LimitRangeToZoneLength.Checked = _Config.LimitRangeToZoneLength;
            }
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // A disabled box still holds the loaded name, so OK writes the same value back
            // unchanged.
            _Config.NetworkName = DefaultNetworkName.Text;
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
        /// Returns true only when the wizard succeeds and the config has been saved. Plugin calls
        /// this without showing the form when only defaults are edited.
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
