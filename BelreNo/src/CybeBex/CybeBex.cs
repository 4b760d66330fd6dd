using System;
using Belrivel.Devices;
using Belrivel.PluginAutoSettings;

using System.Collections;
using System.Drawing;
using System.Reflection.Emit;
using System.Resources;
using System.Windows.Forms;

using BelrivelPHX;

namespace CybeBex
{
	/// <summary>
	/// Un ServoItem représente un item possible dans la liste déroulante ComboBox
	/// dans la colonne des sorties envoyées au contrôleur.
	/// </summary>
	class ServoItem
	{
		private Belrivel.Devices.Device	_pDevice;
		private string					_Text;
		
		
		public ServoItem(Device pDevice)
		{
			_pDevice	= pDevice;
			// The full name is read once here. It is both the displayed text and the sort key,
			// because ToString returns it and the combo is sorted.
			_Text		= pDevice.GetFullName();
		}
		
		public override string ToString ()
		{
			return _Text;
		}
		
		public Device GetDevice ()
		{
			return _pDevice;
		}
	}
	
	
	/// <summary>
	/// Cette classe gère une ligne dans le tableau servos-mapping.
	/// </summary>
	class ServoLine
	{
		int						_ID;					// 0, 1, ...
		String					_ServoFullName;			// Servo full name mapped
		String					_ServoGUID;				// Servo GUID mapped
		ArrayList				_PossibleDevices;		// Coming from calling "ConfigurablePlugin.GetServoMotors(pPhx);"
		
		System.Windows.Forms.Label		_Label;
		System.Windows.Forms.ComboBox	_Combo;
		System.Windows.Forms.Control	_ParentControl;
		System.Drawing.Color			_OriginalComboForeColor;
		
		
		
		/// <summary>
		/// Each line edits one controller channel. All lines share the same list of possible
		/// motors, so it must not be changed while the lines are in use.
		/// </summary>
		public ServoLine (BelrivelPHX.PHX pPhx, int id, ArrayList PossibleDevices)
		{
			_ID				= id;
			_ServoFullName	= "";
			_ServoGUID		= "";
			_Label			= null;
			_Combo			= null;
			_ParentControl	= null;
			_PossibleDevices	= PossibleDevices;
		}

		
		/// <summary>
		/// This function creates the controls to be seen on the user interface.
		/// When calling the function, the coordinates are absolute (0 = top of the control).
		/// The return value is the number of pixels (0-based) filled (beginning at pixel=0).
		/// So 0 returned means 1 pixel is actually allocated on the vertical size on the control.
		/// If there are controls that fill up to, say, 100 pixels, the function should return 99
		/// (zero-based).
		/// </summary>
		/// <param name="ParentControl"></param>
		/// <param name="PixelsPosition">Parameter is 0-based. The function fills in the parent control.</param>
		/// <returns></returns>
		public int CreateDisplay(Control ParentControl, int PixelsPosition)
		{
			_Label						= new System.Windows.Forms.Label();
			_Label.Location				= new Point(5, PixelsPosition + 2);
			_Label.Width				= 40;
			_Label.Text					= "#" + _ID.ToString("D2");
			
			_Combo						= new ComboBox();
			_Combo.Location				= new Point(_Label.Width + 10, PixelsPosition);
			_Combo.FlatStyle			= FlatStyle.Flat;
			// Stretches the combo to the parent's right edge, leaving a 5-pixel margin.
			_Combo.Size					= new Size(ParentControl.Width - 5 - _Combo.Location.X, _Combo.Size.Height);
			_Combo.DropDownStyle		= ComboBoxStyle.DropDownList;
			_Combo.Sorted				= true;
			_Combo.MaxDropDownItems		= 24;
			_OriginalComboForeColor		= _Combo.ForeColor;

			_ParentControl				= ParentControl;
			ParentControl.Controls.Add(_Label);
			_ParentControl.Controls.Add(_Combo);
			int Count = _PossibleDevices.Count;
			int i = 0;
			Device pDevice;
			if (0 < Count) {
				do {
					// Every entry must be a Device, or this cast throws.
					pDevice = (Device) _PossibleDevices[i];
					_Combo.Items.Add(new ServoItem(pDevice));
					i = i + 1;
				} while (i < _PossibleDevices.Count);
			}
			// Preselects the motor at the channel's index in name order, so channel n defaults to
			// the nth motor. If there are fewer motors than channels, the later channels get
			// nothing.
			if (_Combo.Items.Count > _ID) {
				_Combo.SelectedIndex	= _ID;
			}
			// The zero-based last pixel row used. For example, 21 pixels tall returns 20.
			return Math.Max(_Label.Height,_Combo.Height)-1;
		}
	
		/// <summary>
		/// Return selected device in the combo.
		/// </summary>
		/// <returns></returns>
		public Device GetDevice()
		{
			Device ret = null;
			if (_Combo.SelectedItem != null) {
				ret = ((ServoItem) _Combo.SelectedItem).GetDevice();
			}
			return ret;
		}
		
		
		/// <summary>
		/// Select in the combo the device of the given mapping.
		/// </summary>
		/// <param name="mapping"></param>
		public void ChooseMapping(ServoMapping mapping)
		{
			if(mapping == null) {
				_Combo.SelectedItem = null;
				return;
			}
			if(mapping.IsEmpty) {
				_Combo.SelectedItem = null;
				return;
			}
			
			Belrivel.Devices.Device pTheDevice = null;
			Belrivel.Devices.Device subDevice = null;
			ServoItem pServoItem = null;
			int i = 0;
			if(0 < _Combo.Items.Count) {
				do {
					pServoItem	= (ServoItem) _Combo.Items[i];
					subDevice	= pServoItem.GetDevice();
					// Matches on full name only. The first motor with that name wins.
					if(subDevice.GetFullName() == mapping.DeviceFullName) {
						pTheDevice = subDevice;
						break;
					}
					i = i + 1;
				} while (i < _Combo.Items.Count);
			}
			if(pTheDevice != null) {
				// Since the names already match, this refreshes the stored GUID to the current
				// motor's.
				if ((mapping.DeviceFullName != pTheDevice.GetFullName()) || (mapping.DeviceGuid != pTheDevice.GetGuid())) {
					mapping.DeviceFullName	= pTheDevice.GetFullName();
					mapping.DeviceGuid		= pTheDevice.GetGuid();
				}
				_Combo.SelectedItem			= pServoItem;
			} else {
				// The stored name matches no current motor, so the combo turns red and nothing is
				// selected. GetDevice then returns null for this line.
				_Combo.ForeColor			= Color.FromArgb(255,0,0);
				_Combo.Text					= mapping.DeviceFullName;
				_Combo.SelectedItem			= null;
			}
		}
	}
}
