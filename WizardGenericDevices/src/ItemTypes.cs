/*
 * Two small combo box items, each pairing display text with an enum value: ToString returns the
 * text so the combo box shows it, while Type holds the value read back from the selected item.
 */
using System;
using Belrivel.CommonsManaged;

namespace WizardGenericDevices
{
    /// <summary>
    /// For combo boxes
    /// </summary>
    class EmiterType
    {
        public EmiterType(string Text, DistanceSensorsTypes Type)
        {
            _Type = Type;
            _Text = Text;
        }

        public override string ToString()
        {
            return _Text;
        }
        private string _Text;
        private DistanceSensorsTypes _Type;

        /// <summary>
        /// The text is fixed at construction, but Type can be reassigned without changing what the
        /// combo box displays.
        /// </summary>
        public DistanceSensorsTypes Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

    }
    /// <summary>
    /// For combo boxes
    /// </summary>
    class ValueType
    {
        public ValueType(string Text, SensorValueTypes Type)
        {
            _Type = Type;
            _Text = Text;
        }

        public override string ToString()
        {
            return _Text;
        }
        private string _Text;
        private SensorValueTypes _Type;

        public SensorValueTypes Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

    }

}
