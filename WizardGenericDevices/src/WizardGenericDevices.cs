/*
 * Plugs six device categories into the auto-settings wizard. OnLoad builds the category objects,
 * GetCategories hands them out, and ChooseCategory matches the chosen one by reference and runs
 * its handler. Each handler shows the matching dialog and, on OK, stamps the config with its
 * assembly file and category key, saves it as an .ini file and announces the new file. The static
 * ModifyDevice overloads reopen the same dialogs on an existing config and report whether it was
 * replaced, and Instance supplies the entry points that create the wizard.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Belrivel.PluginAutoSettings;
using Belrivel.Static;
namespace WizardGenericDevices
{
    public class WizardGenericDevices : WizardAutoSettings
    {
        #region Categories
        /// <summary>
        /// These fields are assigned only in OnLoad; until it runs they are null, so no category
        /// passed to ChooseCategory can match.
        /// </summary>
        WizardAutoSettingsCategory GenericMotorDevice;
        WizardAutoSettingsCategory GenericServoMotorDevice;
        WizardAutoSettingsCategory GenericDistanceDevice;
        WizardAutoSettingsCategory GenericRadioDevice;
        WizardAutoSettingsCategory GenericIRTransmiterDevice;
        WizardAutoSettingsCategory GenericGyro;
        #endregion

        // override of AutoSettings
        #region AutoSettings
        public override void OnLoad()
        {
            // Each category gets a display name, a description, a "Device;Core" or
            // "Device;Plugins" tag and an icon; the three core ones save into DevicesCoreFolder
            // and the three plugin ones into DevicesPluginsFolder in the handlers below.
            GenericMotorDevice = new WizardAutoSettingsCategory(this, "Motor", "Register a generic motor device (DevicesCore/GenericMotor.dll.[Name].ini file) ", "Device;Core", Resource1.Motors);
            GenericServoMotorDevice = new WizardAutoSettingsCategory(this, "ServoMotor", "Register a generic servomotor device (DevicesCore/GenericServoMotor.dll.[Name].ini file) ", "Device;Core", Resource1.ServoMotors);
            GenericDistanceDevice = new WizardAutoSettingsCategory(this, "Distance sensor", "Register a generic distance sensor device (DevicesCore/GenericDistance.dll.[Name].ini file) ", "Device;Core", Resource1.IR);
            GenericGyro = new WizardAutoSettingsCategory(this, "Gyrometer/Gyroscope/Accelerometer", "Register a generic gyroscope / accelerometer (DevicesPlugins/GenericGyroDevice.dll.[Name].ini file) ", "Device;Plugins", Resource1.Gyro);
            GenericRadioDevice = new WizardAutoSettingsCategory(this, "Radio emiter/receiver", "Register a generic radio emiter/receiver device (DevicesPlugins/GenericEmitterReceiverDevice.dll.[Name].ini file) ", "Device;Plugins", Resource1.Radio);
            GenericIRTransmiterDevice = new WizardAutoSettingsCategory(this, "IR emiter/receiver", "Register a Infra-red emiter/receiver device (DevicesPlugins/GenericEmitterReceiverDevice.dll.[Name].ini file) ", "Device;Plugins", Resource1.IRTansmit);

            GenericMotorDevice.LocationRequired = false;
            GenericDistanceDevice.LocationRequired = false;
            GenericServoMotorDevice.LocationRequired = false;
            GenericRadioDevice.LocationRequired = false;
            GenericGyro.LocationRequired = false;
            GenericIRTransmiterDevice.LocationRequired = false;
        }
        /// <summary>
        /// The wizard has no settings control or settings string of its own; what it produces goes
        /// into the per-device .ini files.
        /// </summary>
        public override UserControl GetSettingsUC()
        {
            return null;
        }
        public override string GetSettingsString()
        {
            return "";
        }
        public override ArrayList GetCategories()
        {
            // A new list is built on every call, in the order core categories first, then radio,
            // IR and gyro.
            ArrayList sl = new ArrayList();
            sl.Add(GenericMotorDevice);
            sl.Add(GenericServoMotorDevice);
            sl.Add(GenericDistanceDevice);

            sl.Add(GenericRadioDevice);
            sl.Add(GenericIRTransmiterDevice);
            sl.Add(GenericGyro);
            return sl;
        }

        /// <summary>
        /// Categories are compared by reference with the fields set in OnLoad, so at most one
        /// branch runs. The cast gives null when Parameters is another type, and each handler reads
        /// Parameters.Name only after its dialog returns OK. The method returns true in every case,
        /// including an unmatched category or a cancelled dialog.
        /// </summary>
        public override bool ChooseCategory(AutoSettingsCategory Category, AutoSettingsCategoryStartupParameters Parameters)
        {
            if (Category == GenericMotorDevice)
            {
                DoGenericMotorDevice(Category,Parameters as WizardCategoryStartupParameters);
            }
            if (Category == GenericServoMotorDevice)
            {
                DoGenericServoMotorDevice(Category, Parameters as WizardCategoryStartupParameters);
            }
            if (Category == GenericDistanceDevice)
            {
                DoGenericDistanceDevice(Category, Parameters as WizardCategoryStartupParameters);
            }
            if (Category == GenericRadioDevice)
            {
                DoGenericRadioDevice(Category, Parameters as WizardCategoryStartupParameters);
            }
            if (Category == GenericGyro)
            {
                DoGenericGyro(Category, Parameters as WizardCategoryStartupParameters);
            }
            if (Category == GenericIRTransmiterDevice)
            {
                DoGenericIREmitterReciever(Category, Parameters as WizardCategoryStartupParameters);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// All six handlers share this pattern: the config is read with GetConfig before Dispose,
        /// and because ShowDialog does not dispose a modal form when it closes, the explicit
        /// Dispose releases it whether the user confirmed or cancelled.
        /// </summary>
        void DoGenericMotorDevice(AutoSettingsCategory Category, WizardCategoryStartupParameters Parameters)
        {
            GenericMotor s = new GenericMotor();
            if (s.ShowDialog() == DialogResult.OK)
            {
                GenericDevicesTools.GenericDeviceMotorIniFileConfig c = s.GetConfig();
                c.SettingsAssemblyFile = "GenericMotorDevice.dll";
                c.SettingsAssemblyGenericDeviceCategory = "genericmotor";
                // The path is the folder, the assembly file name, a dash and the instance name:
                // with Parameters.Name "Left" it becomes
                // DevicesCoreFolder\GenericMotorDevice.dll-Left.ini, so saving again under the
                // same name targets the same file.
                string File = Folders.DevicesCoreFolder + @"\" + c.SettingsAssemblyFile + "-" + Parameters.Name + ".ini";
                c.SaveInFile(File);
                // Listeners receive the assembly name in lower case, here
                // "genericmotordevice.dll", together with the full path of the saved file.
                AutoSettingsBridge.PropageOnFileAdded(c.SettingsAssemblyFile.ToLower(), File);
            }
            s.Dispose();
        }
        void DoGenericServoMotorDevice(AutoSettingsCategory Category, WizardCategoryStartupParameters Parameters)
        {
            GenericServoMotor s = new GenericServoMotor();
            if (s.ShowDialog() == DialogResult.OK)
            {
                GenericDevicesTools.GenericDeviceServoMotorIniFileConfig c = s.GetConfig();
                c.SettingsAssemblyFile = "GenericServoDevice.dll";
                c.SettingsAssemblyGenericDeviceCategory = "genericservomotor";
                string File = Folders.DevicesCoreFolder + @"\" + c.SettingsAssemblyFile + "-" + Parameters.Name + ".ini";
                c.SaveInFile(File);
                AutoSettingsBridge.PropageOnFileAdded(c.SettingsAssemblyFile.ToLower(), File);
            }
            s.Dispose();
        }

        void DoGenericDistanceDevice(AutoSettingsCategory Category, WizardCategoryStartupParameters Parameters)
        {
            GenericDistance s = new GenericDistance();
            if (s.ShowDialog() == DialogResult.OK)
            {
                GenericDevicesTools.GenericDeviceDistanceIniFileConfig c = s.GetConfig();
                c.SettingsAssemblyFile = "GenericDistanceDevice.dll";
                c.SettingsAssemblyGenericDeviceCategory = "genericdistance";
                string File = Folders.DevicesCoreFolder + @"\" + c.SettingsAssemblyFile + "-" + Parameters.Name + ".ini";
                c.SaveInFile(File);
                AutoSettingsBridge.PropageOnFileAdded(c.SettingsAssemblyFile.ToLower(), File);
            }
            s.Dispose();
        }
        void DoGenericRadioDevice(AutoSettingsCategory Category, WizardCategoryStartupParameters Parameters)
        {
            GenericEmitterReceiverRadio s = new GenericEmitterReceiverRadio();
            if (s.ShowDialog() == DialogResult.OK)
            {
                GenericDevicesTools.GenericDeviceEmitterReceiverWithNormIniFileConfig c = s.GetConfig();
                // Radio and IR devices share this assembly file and differ only in the category
                // key, "emitterreceiverradio" here and "emitterreceiverlight" for IR, so the same
                // instance name gives both the same .ini path.
                c.SettingsAssemblyFile = "GenericEmitterReceiverDevice.dll";
                c.SettingsAssemblyGenericDeviceCategory = "emitterreceiverradio";
                string File = Folders.DevicesPluginsFolder + @"\" + c.SettingsAssemblyFile + "-" + Parameters.Name + ".ini";
                c.SaveInFile(File);
                AutoSettingsBridge.PropageOnFileAdded(c.SettingsAssemblyFile.ToLower(), File);
            }
            s.Dispose();
        }

        void DoGenericIREmitterReciever(AutoSettingsCategory Category, WizardCategoryStartupParameters Parameters)
        {
            GenericEmitterReceiverIR s = new GenericEmitterReceiverIR();
            if (s.ShowDialog() == DialogResult.OK)
            {
                GenericDevicesTools.GenericDeviceEmitterReceiverIniFileConfig c = s.GetConfig();
                c.SettingsAssemblyFile = "GenericEmitterReceiverDevice.dll";
                // ModifyDevice checks for this exact key before opening the IR dialog.
                c.SettingsAssemblyGenericDeviceCategory = "emitterreceiverlight";
                string File = Folders.DevicesPluginsFolder + @"\" + c.SettingsAssemblyFile + "-" + Parameters.Name + ".ini";
                c.SaveInFile(File);
                AutoSettingsBridge.PropageOnFileAdded(c.SettingsAssemblyFile.ToLower(), File);
            }
            s.Dispose();
        }

        void DoGenericGyro(AutoSettingsCategory Category, WizardCategoryStartupParameters Parameters)
        {
            GenericGyro s = new GenericGyro();
            if (s.ShowDialog() == DialogResult.OK)
            {
                GenericDevicesTools.GenericDeviceGyroIniFileConfig c = s.GetConfig();
                c.SettingsAssemblyFile = "GenericGyro.dll";
                c.SettingsAssemblyGenericDeviceCategory = "genericgyro";
                string File = Folders.DevicesPluginsFolder + @"\" + c.SettingsAssemblyFile + "-" + Parameters.Name + ".ini";
                c.SaveInFile(File);
                AutoSettingsBridge.PropageOnFileAdded(c.SettingsAssemblyFile.ToLower(), File);
            }
            s.Dispose();
        }


        /// <summary>
        /// The dialog starts from the passed config; on OK the caller's variable is set to whatever
        /// GetConfig returns and true is returned, while on cancel the variable is left as passed
        /// and false is returned. The other overloads follow the same pattern with their own dialog
        /// types.
        /// </summary>
        static public bool ModifyDevice(ref GenericDevicesTools.GenericDeviceMotorIniFileConfig Config)
        {
            bool Changed = false;
            GenericMotor s = new GenericMotor(Config);
            if (s.ShowDialog() == DialogResult.OK)
            {
                Config = s.GetConfig();
                Changed = true;
            }
            s.Dispose();
            return Changed;
        }
        static public bool ModifyDevice(ref GenericDevicesTools.GenericDeviceServoMotorIniFileConfig Config)
        {
            bool Changed = false;
            GenericServoMotor s = new GenericServoMotor(Config);
            if (s.ShowDialog() == DialogResult.OK)
            {
                Config = s.GetConfig();
                Changed = true;
            }
            s.Dispose();
            return Changed;
        }
        static public bool ModifyDevice(ref GenericDevicesTools.GenericDeviceDistanceIniFileConfig Config)
        {
            bool Changed = false;
            GenericDistance s = new GenericDistance(Config);
            if (s.ShowDialog() == DialogResult.OK)
            {
                Config = s.GetConfig();
                Changed = true;
            }
            s.Dispose();
            return Changed;
        }
        static public bool ModifyDevice(ref GenericDevicesTools.GenericDeviceGyroIniFileConfig Config)
        {
            bool Changed = false;
            GenericGyro s = new GenericGyro(Config);
            if (s.ShowDialog() == DialogResult.OK)
            {
                Config = s.GetConfig();
                Changed = true;
            }
            s.Dispose();
            return Changed;
        }

        static public bool ModifyDevice(ref GenericDevicesTools.GenericDeviceEmitterReceiverWithIPAddrIniFileConfig Config)
        {
            bool Changed = false;
            GenericEmitterReceiverRadio s = new GenericEmitterReceiverRadio(Config);
            if (s.ShowDialog() == DialogResult.OK)
            {
                Config = s.GetConfig();
                Changed = true;
            }
            s.Dispose();
            return Changed;
        }
        /// <summary>
        /// Only a config whose category key is exactly "emitterreceiverlight", compared
        /// case-sensitively, opens the IR dialog; any other key, including "emitterreceiverradio",
        /// returns false without showing anything and leaves Config as passed.
        /// </summary>
        static public bool ModifyDevice(ref GenericDevicesTools.GenericDeviceEmitterReceiverIniFileConfig Config)
        {
            bool Changed = false;
            if (Config.SettingsAssemblyGenericDeviceCategory == "emitterreceiverlight")
            {
                GenericEmitterReceiverIR s = new GenericEmitterReceiverIR(Config);
                if (s.ShowDialog() == DialogResult.OK)
                {
                    Config = s.GetConfig();
                    Changed = true;
                }
                s.Dispose();
            }
            return Changed;
        }

    }
}
namespace WizardGenericDevices
{
    /// <summary>
    /// Static entry points: CreateInstance returns a new wizard on each call without using either
    /// handle, and the two getters return the configurable-plugin class and wizard service class
    /// names from STDClasses.
    /// </summary>
    public class Instance
    {
        public static object CreateInstance(UInt64 renderHandle, UInt64 nodeHandle)
        {
            return new WizardGenericDevices();
        }
        public static string GetClass()
        {
            return STDClasses.ClassConfigurablePlugin;
        }
        public static string GetClassService()
        {
            return STDClasses.ClassServiceConfigurablePluginWizard;
            
        }
    }
}
