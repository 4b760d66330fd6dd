/*
 * Edits a settings object through a dialog: a device name plus one servo-to-device mapping per
 * servo slot. The main constructor loads the name, sets the OK button state, then builds one
 * ServoLine row per servo and preselects stored mappings. On OK, the name is written back, the
 * mapping list is rebuilt from each row's selection in row order, and the form closes with
 * DialogResult.OK. Cancel closes without writing anything. The parameterless constructor leaves
 * the settings and rows null, so CreateServosTable and the OK handler need the other constructor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CybeBex;
using BelrivelPHX;


namespace BelreNo
{
	/// <summary>
	/// Summary description for SXW24.
	/// </summary>
	public class SXW24 : System.Windows.Forms.Form
	{
		private CybeBex.SXWInitFile _inifile;
		private System.Collections.ArrayList ServosLines;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxDeviceName;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Panel panelMapping;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SXW24(ref CybeBex.SXWInitFile inifile, BelrivelPHX.PHX pPhx)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_inifile						= inifile;
			ServosLines		= new System.Collections.ArrayList();
			this.textBoxDeviceName.Text		= _inifile.GetDeviceMountName();
			// Called directly because assigning an empty name leaves Text unchanged and raises no
			// TextChanged, which would leave OK enabled for an empty name.
			textBoxDeviceName_TextChanged(this.textBoxDeviceName, EventArgs.Empty);
			
			// Must run after _inifile and ServosLines are set, since it reads the first and fills
			// the second.
			CreateServosTable(pPhx);
		}

		public SXW24()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_inifile						= null;
			ServosLines		= null;
		}
		
		
		/// <summary>
		/// Create controls to be able to map servo devices to controller input channels.
		/// </summary>
		/// <param name="pPhx"></param>
        public void CreateServosTable(PHX pPhx)
        {
        	int PixelsLine				= 2;
        	
            ArrayList possibleDevices	= ConfigurablePlugin.GetServoMotors(pPhx);
            
            ArrayList servosMappings		= _inifile.GetMappingArray();

            // The number of rows comes from the settings, not from how many devices are available.
            for (int i = 0; i < _inifile.GetNbServos(); i++) {
                ServoLine pServoLine	= new ServoLine(pPhx, i, possibleDevices);
                // Each row starts just below the previous row's last pixel. For example, with rows
                // returning 20, they start at 2, 23, 44.
                PixelsLine				= pServoLine.CreateDisplay(panelMapping, PixelsLine) + PixelsLine + 1;
                ServosLines.Add(pServoLine);
                // With no stored mappings, each row keeps the default selection from
                // CreateDisplay. Otherwise, with 4 servos and 2 stored mappings, rows 0-1 take
                // them and rows 2-3 are cleared.
                if(servosMappings.Count != 0) {
                	if(i < servosMappings.Count) {
                		pServoLine.ChooseMapping( (ServoMapping) servosMappings[i] );
                	}
                	else {
                		pServoLine.ChooseMapping(null);
                	}
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxDeviceName = new System.Windows.Forms.TextBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelMapping = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "MODA Device name:";
			// 
			// textBoxDeviceName
			// 
			this.textBoxDeviceName.Location = new System.Drawing.Point(124, 10);
			this.textBoxDeviceName.Name = "textBoxDeviceName";
			this.textBoxDeviceName.Size = new System.Drawing.Size(278, 20);
			this.textBoxDeviceName.TabIndex = 1;
			this.textBoxDeviceName.TextChanged += new System.EventHandler(this.textBoxDeviceName_TextChanged);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(246, 628);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 2;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(327, 628);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// panelMapping
			// 
			this.panelMapping.Location = new System.Drawing.Point(6, 19);
			this.panelMapping.Name = "panelMapping";
			this.panelMapping.Size = new System.Drawing.Size(378, 557);
			this.panelMapping.TabIndex = 4;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.panelMapping);
			this.groupBox1.Location = new System.Drawing.Point(12, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(390, 582);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Servos mapping:";
			// 
			// SXW24
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(414, 663);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.textBoxDeviceName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SXW24";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SXW24";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			_inifile.SetDeviceMountName(textBoxDeviceName.Text);
        	
        	ArrayList servosMappings	= _inifile.GetMappingArray();
        	// The list returned by GetMappingArray is cleared and refilled in place rather than
        	// replaced.
        	servosMappings.Clear();
        	
			for (int i = 0; i < ServosLines.Count; i++) {
				ServoLine pServoLine= (ServoLine) ServosLines[i];
				ServoMapping map	= new ServoMapping();
				// A row with no selected device still adds an entry, left as constructed, so entry
				// i keeps matching servo i.
				if(pServoLine.GetDevice() != null) {
					map.DeviceFullName	= pServoLine.GetDevice().GetFullName();
					map.DeviceGuid		= (pServoLine.GetDevice()).GetGuid();
					map.IsEmpty			= false;
				}
				servosMappings.Add(map);
			}			

			
			// Set before Close so the caller reads OK as the dialog result.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void textBoxDeviceName_TextChanged(object sender, System.EventArgs e)
		{
			// Only a zero-length name disables OK; a name of spaces is accepted.
			if(textBoxDeviceName.Text.Length == 0) {
				buttonOk.Enabled = false;
			}
			else {
				buttonOk.Enabled = true;
			}
		}
	}
}
