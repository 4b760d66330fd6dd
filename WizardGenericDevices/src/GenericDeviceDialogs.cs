/*
 * Builds the editing dialogs for generic devices on top of RowsDialog, one dialog class per device
 * kind. The generic base constructor adds the four description rows, and each subclass constructor
 * then adds the rows for its own kind, so the description always appears first. On Apply each
 * override first calls base.Apply, which writes the description, and then copies its own controls
 * into the shared _Config. The config object the caller passes in is edited in place, and the
 * parameterless constructors start from a new config with its default values. The gyroscope dialog
 * alone edits a copy through a nested settings control.
 */
using System;
using System.Windows.Forms;
using Belrivel;
using Belrivel.CommonsManaged;
using GenericDevicesTools;

namespace WizardGenericDevices
{
    /// <summary>
    /// Edits a device description: manufacturer, family, model and picture, then the rows that each
    /// kind adds. OK writes the rows into the config given to the constructor, which GetConfig
    /// hands back; Cancel leaves it as it was.
    /// </summary>
    public class GenericDeviceDialog<T> : Belrivel.Controls.RowsDialog where T : GenericDeviceIniFileConfig
    {
        /// <summary>
        /// The very object given to the constructor, not a copy: T is constrained to a class, so
        /// every write in Apply changes the caller's config.
        /// </summary>
        protected T _Config;
        private TextBox Manufacturer;
        private TextBox Family;
        private TextBox Model;
        private TextBox Picture;

        /// <summary>
        /// Protected, so only the device-kind subclasses create dialogs; each passes its own title
        /// and typed config.
        /// </summary>
        protected GenericDeviceDialog(string Title, T Config) : base(Title)
        {
            _Config = Config;
            Manufacturer = AddTextBox("Manufacturer:", Config.Manufacturer);
            Family = AddTextBox("Family:", Config.ManufacturerFamily);
            Model = AddTextBox("Model:", Config.ManufacturerModel);
            Picture = AddPicture("Picture:", Config.ImageFile);
        }

        /// <summary>
        /// Returns the same instance that was passed to the constructor, or the one the
        /// parameterless constructor created, so its state is whatever Apply last wrote.
        /// </summary>
        public T GetConfig()
        {
            return _Config;
        }

        /// <summary>
        /// Writes the description into the config; each kind's Apply writes its own rows after it.
        /// </summary>
        protected override void Apply()
        {
            _Config.Manufacturer = Manufacturer.Text;
            _Config.ManufacturerFamily = Family.Text;
            _Config.ManufacturerModel = Model.Text;
            _Config.ImageFile = Picture.Text;
        }
    }

    public class GenericMotor : GenericDeviceDialog<GenericDeviceMotorIniFileConfig>
    {
        private NumericUpDown MaxRotationalSpeed, Reduction, OdometerCounter, MaxTorque, MaxAcceleration;
        private CheckBox OdometerEnabled, OdoSigned;
        private ComboBox OdometerLocation, MaxTorqueLocation;

        /// <summary>
        /// With no config to edit, the rows start from the defaults of a new
        /// GenericDeviceMotorIniFileConfig.
        /// </summary>
        public GenericMotor() : this(new GenericDeviceMotorIniFileConfig())
        {
        }

        public GenericMotor(GenericDeviceMotorIniFileConfig Config) : base("Generic motor", Config)
        {
            // Each numeric row takes a label, a minimum, a maximum, a number of decimal places and
            // the current value; the limits come from DefaultValues.
            MaxRotationalSpeed = AddNumeric("Max. speed (RPM):", DefaultValues.MotorRotationalSpeedRPMMin, DefaultValues.MotorRotationalSpeedRPMMax, DefaultValues.MotorRotationalSpeedRPMDecimalPlaces, Config.MaxRotationalSpeed);
            Reduction = AddNumeric("Reduction:", DefaultValues.MotorReductionMin, DefaultValues.MotorReductionMax, DefaultValues.MotorReductionDecimalPlaces, Config.Reduction);
            MaxTorque = AddNumeric("Max. torque (N.m):", DefaultValues.MotorTorqueMin, DefaultValues.MotorTorqueMax, DefaultValues.MotorTorqueDecimalPlaces, Config.MaxTorque);
            // The combo box is filled with the values of the EntityLocations enum, so in Apply
            // SelectedItem unboxes straight back to EntityLocations.
            MaxTorqueLocation = AddComboBox("Max. torque location:", Enum.GetValues(typeof(EntityLocations)), Config.MaxTorqueLocation);
            // Unlike the other motor rows, these limits are written here directly: 0 to 1E6 with
            // three decimal places.
            MaxAcceleration = AddNumeric("Max. acceleration:", 0, 1E6, 3, Config.MaxAcceleration);
            OdometerEnabled = AddCheckBox("Odometer", Config.OdometerEnabled);
            OdometerCounter = AddNumeric("Odometer tops:", DefaultValues.MotorODOMin, DefaultValues.MotorODOMax, DefaultValues.MotorODODecimalPlaces, Config.OdometerCounter);
            OdometerLocation = AddComboBox("Odometer location:", Enum.GetValues(typeof(EntityLocations)), Config.OdometerLocation);
            OdoSigned = AddCheckBox("Signed odometer", Config.OdoSigned);
        }

        protected override void Apply()
        {
            // Writes the manufacturer, family, model and picture first, then the motor's own rows.
            base.Apply();
            // NumericUpDown.Value is a decimal, so it is converted to the config's double.
            _Config.MaxRotationalSpeed = (double)MaxRotationalSpeed.Value;
            _Config.Reduction = (double)Reduction.Value;
            _Config.MaxTorque = (double)MaxTorque.Value;
            _Config.MaxTorqueLocation = (EntityLocations)MaxTorqueLocation.SelectedItem;
            _Config.MaxAcceleration = (double)MaxAcceleration.Value;
            _Config.OdometerEnabled = OdometerEnabled.Checked;
            _Config.OdometerCounter = (double)OdometerCounter.Value;
            _Config.OdometerLocation = (EntityLocations)OdometerLocation.SelectedItem;
            _Config.OdoSigned = OdoSigned.Checked;
        }
    }

    public class GenericServoMotor : GenericDeviceDialog<GenericDeviceServoMotorIniFileConfig>
    {
        private NumericUpDown MaxSpeed, MaxTorque;
        private CheckBox ContinuousRotation, MaintainsAbsoluteAngle;

        public GenericServoMotor() : this(new GenericDeviceServoMotorIniFileConfig())
        {
        }

        public GenericServoMotor(GenericDeviceServoMotorIniFileConfig Config) : base("Generic servo motor", Config)
        {
            MaxSpeed = AddNumeric("Max. speed (deg/s):", DefaultValues.ServoRotationalSpeedMin, DefaultValues.ServoRotationalSpeedMax, DefaultValues.ServoRotationalSpeedDecimalPlaces, Config.MaxSpeed);
            MaxTorque = AddNumeric("Max. torque (N.m):", DefaultValues.ServoTorqueMin, DefaultValues.ServoTorqueMax, DefaultValues.ServoTorqueDecimalPlaces, Config.MaxTorque);
            ContinuousRotation = AddCheckBox("Continuous rotation", Config.ContinuousRotationEnabled);
            MaintainsAbsoluteAngle = AddCheckBox("Maintains absolute angle", Config.MaintainsAbsoluteAngle);
        }

        protected override void Apply()
        {
            base.Apply();
            _Config.MaxSpeed = (double)MaxSpeed.Value;
            _Config.MaxTorque = (double)MaxTorque.Value;
            _Config.ContinuousRotationEnabled = ContinuousRotation.Checked;
            _Config.MaintainsAbsoluteAngle = MaintainsAbsoluteAngle.Checked;
        }
    }

    public class GenericDistance : GenericDeviceDialog<GenericDeviceDistanceIniFileConfig>
    {
        private NumericUpDown Length;

        public GenericDistance() : this(new GenericDeviceDistanceIniFileConfig())
        {
        }

        public GenericDistance(GenericDeviceDistanceIniFileConfig Config) : base("Generic distance sensor", Config)
        {
            Length = AddNumeric("Detection length (m):", 0, 1000, 3, Config.Length);
        }

        protected override void Apply()
        {
            base.Apply();
            _Config.Length = (double)Length.Value;
        }
    }

    public class GenericGyro : GenericDeviceDialog<GenericDeviceGyroIniFileConfig>
    {
        private GenericGyroSettingsUC Settings;

        public GenericGyro() : this(new GenericDeviceGyroIniFileConfig())
        {
        }

        /// <summary>
        /// The axes are edited on a copy, which OK writes back.
        /// </summary>
        public GenericGyro(GenericDeviceGyroIniFileConfig Config) : base("Generic gyroscope / accelerometer", Config)
        {
            // Declared with the base type because CopyTo takes a ref GenericDeviceIniFileConfig;
            // that is why the copy is cast back to the gyro type two lines below.
            GenericDeviceIniFileConfig Copy = new GenericDeviceGyroIniFileConfig();
            Config.CopyTo(ref Copy);
            Settings = AddRow(null, new GenericGyroSettingsUC());
            // The settings control edits only the copy, so cancelling leaves Config unchanged.
            Settings.Construct((GenericDeviceGyroIniFileConfig)Copy);
        }

        protected override void Apply()
        {
            base.Apply();
            // Hands _Config to the settings control, which writes the axis values from the copy
            // into it.
            Settings.FillConfiguration(_Config);
        }
    }

    public class GenericEmitterReceiverRadio : GenericDeviceDialog<GenericDeviceEmitterReceiverWithIPAddrIniFileConfig>
    {
        private ComboBox Norm;
        private TextBox NetworkName, IPAddr;
        private CheckBox LimitRangeToZoneLength;

        public GenericEmitterReceiverRadio() : this(new GenericDeviceEmitterReceiverWithIPAddrIniFileConfig())
        {
        }

        public GenericEmitterReceiverRadio(GenericDeviceEmitterReceiverWithIPAddrIniFileConfig Config) : base("Generic radio emitter/receiver", Config)
        {
            // Filled from EmitterReceiverNorms, so the selected item casts back to that enum in
            // Apply.
            Norm = AddComboBox("Norm:", Enum.GetValues(typeof(EmitterReceiverNorms)), Config.Norm);
            NetworkName = AddTextBox("Network name:", Config.NetworkName);
            IPAddr = AddTextBox("IP address:", Config.IPAddr);
            LimitRangeToZoneLength = AddCheckBox("Limit range to zone length", Config.LimitRangeToZoneLength);
        }

        protected override void Apply()
        {
            base.Apply();
            _Config.Norm = (EmitterReceiverNorms)Norm.SelectedItem;
            _Config.NetworkName = NetworkName.Text;
            // Stored exactly as typed; nothing here parses or checks the address.
            _Config.IPAddr = IPAddr.Text;
            _Config.LimitRangeToZoneLength = LimitRangeToZoneLength.Checked;
        }
    }

    /// <summary>
    /// The infrared kind has no norm, network or address rows, only the range flag.
    /// </summary>
    public class GenericEmitterReceiverIR : GenericDeviceDialog<GenericDeviceEmitterReceiverIniFileConfig>
    {
        private CheckBox LimitRangeToZoneLength;

        public GenericEmitterReceiverIR() : this(new GenericDeviceEmitterReceiverIniFileConfig())
        {
        }

        public GenericEmitterReceiverIR(GenericDeviceEmitterReceiverIniFileConfig Config) : base("Generic infrared emitter/receiver", Config)
        {
            LimitRangeToZoneLength = AddCheckBox("Limit range to zone length", Config.LimitRangeToZoneLength);
        }

        protected override void Apply()
        {
            base.Apply();
            _Config.LimitRangeToZoneLength = LimitRangeToZoneLength.Checked;
        }
    }
}
