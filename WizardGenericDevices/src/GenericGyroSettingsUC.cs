/*
 * Lets the user edit a gyroscope configuration one axis at a time. Construct keeps the config,
 * stores its X, Y and Z axis settings in fields, sets the gravity box and fills the axis chooser.
 * Picking an axis sends that axis's stored settings to the single shared axis editor.
 * FillConfiguration copies the stored axes and the gravity flag back into a config.
 */
using System;
using System.Windows.Forms;
using GenericDevicesTools;
using Belrivel.CommonsManaged;

namespace WizardGenericDevices
{
    public partial class GenericGyroSettingsUC : UserControl
    {
        public GenericGyroSettingsUC()
        {
            InitializeComponent();
        }

        public GenericDeviceGyroIniFileConfig _Configuration = null;
        public GenericDeviceGyroAxis _SaveAxisX;
        public GenericDeviceGyroAxis _SaveAxisY;
        public GenericDeviceGyroAxis _SaveAxisZ;

        public void Construct(GenericDeviceGyroIniFileConfig c)
        {
            _Configuration = c;
            _Axis.SetConfig(ref c);
            _SaveAxisX = c.AxisXSettings;
            _SaveAxisY = c.AxisYSettings;
            _SaveAxisZ = c.AxisZSettings;
            GravitySensitive.Checked = c.GravityEnabled;

            comboBoxAxis.Items.Add(new GyroAxisItem("X- Axis", AxisSegments.X));
            // Selecting index 0 while only the X item exists raises SelectedIndexChanged, so the
            // editor shows the X axis at once; Y and Z are then appended without changing the
            // selection.
            comboBoxAxis.SelectedIndex = 0;
            comboBoxAxis.Items.Add(new GyroAxisItem("Y- Axis", AxisSegments.Y));
            comboBoxAxis.Items.Add(new GyroAxisItem("Z- Axis", AxisSegments.Z));
        }

        private void comboBoxAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            GyroAxisItem item = comboBoxAxis.SelectedItem as GyroAxisItem;
            switch(item.AxisSegment)
            {
                case AxisSegments.X: _Axis.DisplayAxis(ref _SaveAxisX); break;
                case AxisSegments.Y: _Axis.DisplayAxis(ref _SaveAxisY); break;
                case AxisSegments.Z: _Axis.DisplayAxis(ref _SaveAxisZ); break;
            }
        }

        public void FillConfiguration(GenericDeviceGyroIniFileConfig c)
        {
            // From copies into the axis objects c already holds rather than replacing them.
            c.AxisXSettings.From(_SaveAxisX);
            c.AxisYSettings.From(_SaveAxisY);
            c.AxisZSettings.From(_SaveAxisZ);
            c.GravityEnabled = GravitySensitive.Checked;
        }
    }
}
