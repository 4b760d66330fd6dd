/*
 * Gives the user two numeric fields, a linear range and an angular range, that edit one gyroscope
 * axis object directly. DisplayAxis loads an axis into the fields. From then on, every change to
 * either field writes both values back into that same axis, so no separate save step is needed.
 * GyroAxisItem lets a combo box show a label for each axis and return that axis's segment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belrivel.CommonsManaged;
using GenericDevicesTools;

namespace WizardGenericDevices
{
    /// <summary>
    /// Edits the ranges of one axis of a gyroscope/accelerometer: the axis shown is changed as its
    /// values are edited.
    /// </summary>
    public class GyroAxisSettingsUC : UserControl
    {
        /// <summary>
        /// The axis being edited. It is null while values are loaded, so that ValueChanged writes
        /// nothing.
        /// </summary>
        private GenericDeviceGyroAxis _Axis;
        private NumericUpDown LinearRange;
        private NumericUpDown AngularRange;

        public GyroAxisSettingsUC()
        {
            LinearRange = AddNumeric("Linear range (m/s²):", 3);
            AngularRange = AddNumeric("Angular range (deg/s):", 29);
        }

        NumericUpDown AddNumeric(string Text, int Top)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(3, Top + 3);
            l.Text = Text;
            NumericUpDown n = new NumericUpDown();
            // Top is the offset of the row, and the label sits 3 pixels lower so that it lines up
            // with the field.
            n.Bounds = new Rectangle(140, Top, 110, 20);
            n.DecimalPlaces = 3;
            // Minimum stays at the NumericUpDown default of 0, so values outside 0 to 100000
            // cannot be shown, and setting Value outside that range throws.
            n.Maximum = 100000;
            n.ValueChanged += new EventHandler(Range_ValueChanged);
            Controls.Add(l);
            Controls.Add(n);
            return n;
        }

        /// <summary>
        /// Shows the device's X axis.
        /// </summary>
        public void SetConfig(ref GenericDeviceGyroIniFileConfig Config)
        {
            GenericDeviceGyroAxis X = Config.AxisXSettings;
            DisplayAxis(ref X);
        }

        public void DisplayAxis(ref GenericDeviceGyroAxis Axis)
        {
            // Clearing _Axis first matters because setting LinearRange raises ValueChanged while
            // AngularRange still holds the old value. Without the clearing, that event would write
            // the new linear range and the stale angular range into the previous axis.
            _Axis = null;
            LinearRange.Value = (decimal)Axis.LinearRange;
            AngularRange.Value = (decimal)Axis.AngularRange;
            _Axis = Axis;
        }

        private void Range_ValueChanged(object sender, EventArgs e)
        {
            // Both fields are written together, whichever of them changed.
            if (_Axis != null)
            {
                _Axis.LinearRange = (double)LinearRange.Value;
                _Axis.AngularRange = (double)AngularRange.Value;
            }
        }
    }

    /// <summary>
    /// Combo box entry for one axis.
    /// </summary>
    class GyroAxisItem
    {
        private string _Text;
        private AxisSegments _AxisSegment;

        public GyroAxisItem(string Text, AxisSegments AxisSegment)
        {
            _Text = Text;
            _AxisSegment = AxisSegment;
        }

        public AxisSegments AxisSegment
        {
            get { return _AxisSegment; }
        }

        /// <summary>
        /// A combo box displays this text for each item.
        /// </summary>
        public override string ToString()
        {
            return _Text;
        }
    }
}
