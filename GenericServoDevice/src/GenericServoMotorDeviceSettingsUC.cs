using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Belrivel;
using Belrivel.CommonsManaged;
using GenericDevicesTools;

namespace GenericServoDevice
{
    public delegate void VariableChangedEventHandler(object sender);

    /// <summary>
    /// Family and model of a servo motor, with its speed, torque and position index limits: the
    /// chosen model gives their defaults, and the user may change them for this device.
    /// </summary>
    public class GenericServoMotorDeviceSettingsUC : UserControl
    {
        /// <summary>
        /// Raised with the selected model's config when the model selection changes and after its
        /// default settings are saved.
        /// </summary>
        public event ConfigChangedEventHandler OnConfigChangedEvent;
        /// <summary>
        /// Raised when the user changes the speed, the torque or an index limit.
        /// </summary>
        public event VariableChangedEventHandler OnVariableChangedEvent;

        public Belrivel.Controls.NumericUpDown MaxSpeed;
        public Belrivel.Controls.NumericUpDown MaxTorque;
        public Belrivel.Controls.NumericUpDown numericUpDownMinPositionIndex;
        public Belrivel.Controls.NumericUpDown numericUpDownMaxPositionIndex;
        private ComboBox Family;
        private ComboBox Model;
        private PictureBox Picture;
        private LinkLabel Modify;
        private ArrayList _PossibleDevices = null;

        public GenericServoMotorDeviceSettingsUC()
        {
            Family = AddComboBox("Family:", 3);
            Model = AddComboBox("Model:", 28);
            Family.SelectedIndexChanged += new EventHandler(Family_SelectedIndexChanged);
            Model.SelectedIndexChanged += new EventHandler(Model_SelectedIndexChanged);
            MaxSpeed = AddNumeric("Max. speed (deg/s):", 56, DefaultValues.ServoRotationalSpeedMin, DefaultValues.ServoRotationalSpeedMax, DefaultValues.ServoRotationalSpeedDecimalPlaces, DefaultValues.ServoRotationalSpeedDefault);
            MaxTorque = AddNumeric("Max. torque (N.m):", 82, DefaultValues.ServoTorqueMin, DefaultValues.ServoTorqueMax, DefaultValues.ServoTorqueDecimalPlaces, DefaultValues.ServoTorqueDefault);
            numericUpDownMinPositionIndex = AddNumeric("Min. position index:", 108, DefaultValues.ServoPositionIndexMin, DefaultValues.ServoPositionIndexMax, 0, DefaultValues.ServoPositionIndexMin);
            numericUpDownMaxPositionIndex = AddNumeric("Max. position index:", 134, DefaultValues.ServoPositionIndexMin, DefaultValues.ServoPositionIndexMax, 0, DefaultValues.ServoPositionIndexMax);

            Picture = new PictureBox();
            Picture.Location = new Point(130, 160);
            Picture.Size = new Size(96, 96);
            Picture.SizeMode = PictureBoxSizeMode.Zoom;
            Modify = new LinkLabel();
            Modify.AutoSize = true;
            Modify.Location = new Point(3, 160);
            Modify.Text = "Modify";
            Modify.LinkClicked += new LinkLabelLinkClickedEventHandler(Modify_LinkClicked);
            Controls.Add(Picture);
            Controls.Add(Modify);
            Name = "GenericServoMotorDeviceSettingsUC";
            Size = new Size(230, 260);
        }

        ComboBox AddComboBox(string Text, int Top)
        {
            AddLabel(Text, Top);
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Location = new Point(130, Top);
            c.Size = new Size(96, 21);
            Controls.Add(c);
            return c;
        }

        Belrivel.Controls.NumericUpDown AddNumeric(string Text, int Top, double Minimum, double Maximum, int DecimalPlaces, double Value)
        {
            AddLabel(Text, Top);
            Belrivel.Controls.NumericUpDown n = new Belrivel.Controls.NumericUpDown();
            n.Location = new Point(130, Top);
            n.Size = new Size(96, 20);
            n.DecimalPlaces = DecimalPlaces;
            n.Minimum = (decimal)Minimum;
            n.Maximum = (decimal)Maximum;
            n.SetValue(Value);
            n.ValueChanged += new EventHandler(Variable_ValueChanged);
            Controls.Add(n);
            return n;
        }

        void AddLabel(string Text, int Top)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(3, Top + 3);
            l.Text = Text;
            Controls.Add(l);
        }

        /// <summary>
        /// Fills the Family list with one entry per distinct family, in first-seen order, and
        /// selects the first, which selects its first model.
        /// </summary>
        public void SetPossibleDevices(ArrayList PossibleDevices)
        {
            _PossibleDevices = PossibleDevices;
            foreach (GenericDeviceServoMotorIniFileConfig c in _PossibleDevices)
            {
                if (!Family.Items.Contains(c.ManufacturerFamily))
                {
                    Family.Items.Add(c.ManufacturerFamily);
                }
            }
            if (Family.Items.Count != 0)
            {
                Family.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selects the config's family, then its model: both the model name and the file path must
        /// match.
        /// </summary>
        public void ChooseConfig(GenericDeviceServoMotorIniFileConfig Config)
        {
            if (Family.Items.Contains(Config.ManufacturerFamily))
            {
                Family.SelectedItem = Config.ManufacturerFamily;
                foreach (ModelItem oModelItem in Model.Items)
                {
                    if (oModelItem._DeviceConfig.ManufacturerModel == Config.ManufacturerModel && oModelItem._DeviceConfig.FilePath == Config.FilePath)
                    {
                        Model.SelectedItem = oModelItem;
                        break;
                    }
                }
            }
        }

        public GenericDeviceServoMotorIniFileConfig GetSelectedConfig()
        {
            ModelItem oModelItem = Model.SelectedItem as ModelItem;
            return oModelItem != null ? oModelItem._DeviceConfig : null;
        }

        private void Family_SelectedIndexChanged(object sender, EventArgs e)
        {
            Model.Items.Clear();
            foreach (GenericDeviceServoMotorIniFileConfig c in _PossibleDevices)
            {
                if ((string)Family.SelectedItem == c.ManufacturerFamily)
                {
                    Model.Items.Add(new ModelItem(c));
                }
            }
            if (Model.Items.Count != 0)
            {
                Model.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A chosen model shows its picture and gives its speed and torque, then is raised as the
        /// new config.
        /// </summary>
        private void Model_SelectedIndexChanged(object sender, EventArgs e)
        {
            GenericDeviceServoMotorIniFileConfig c = GetSelectedConfig();
            Picture.Image = c != null ? c.Image : null;
            if (c != null)
            {
                ShowDefaults(c);
                if (OnConfigChangedEvent != null)
                {
                    OnConfigChangedEvent(this, c);
                }
            }
        }

        void ShowDefaults(GenericDeviceServoMotorIniFileConfig c)
        {
            MaxSpeed.SetValue(c.MaxSpeed);
            MaxTorque.SetValue(c.MaxTorque);
        }

        private void Variable_ValueChanged(object sender, EventArgs e)
        {
            if (OnVariableChangedEvent != null && GetSelectedConfig() != null)
            {
                OnVariableChangedEvent(this);
            }
        }

        private void Modify_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenDefaultSettings();
        }

        /// <summary>
        /// Opens the selected model's dialog; on OK its file is saved, its new defaults are shown
        /// and the config is raised. Returns false when no model is selected or on Cancel.
        /// </summary>
        public bool OpenDefaultSettings()
        {
            ModelItem oModelItem = Model.SelectedItem as ModelItem;
            if (oModelItem == null || !WizardGenericDevices.WizardGenericDevices.ModifyDevice(ref oModelItem._DeviceConfig))
            {
                return false;
            }
            oModelItem._DeviceConfig.Save();
            ShowDefaults(oModelItem._DeviceConfig);
            if (OnConfigChangedEvent != null)
            {
                OnConfigChangedEvent(this, oModelItem._DeviceConfig);
            }
            return true;
        }

        /// <summary>
        /// Combo box entry holding the config it stands for; the list shows its model name.
        /// </summary>
        class ModelItem
        {
            public GenericDeviceServoMotorIniFileConfig _DeviceConfig;
            public ModelItem(GenericDeviceServoMotorIniFileConfig DeviceConfig)
            {
                _DeviceConfig = DeviceConfig;
            }

            public override string ToString()
            {
                return _DeviceConfig.ManufacturerModel;
            }
        }
    }
}
