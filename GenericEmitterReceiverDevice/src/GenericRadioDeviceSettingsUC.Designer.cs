namespace GenericEmitterReceiverDevice
{
    partial class GenericRadioDeviceSettingsUC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ModifyDefaults = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.DefaultNetworkName = new System.Windows.Forms.TextBox();
            this.labelOverrides = new System.Windows.Forms.Label();
            this.CANCEL = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.LimitRangeToZoneLength = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ModifyDefaults
            // 
            this.ModifyDefaults.AutoSize = true;
            this.ModifyDefaults.Location = new System.Drawing.Point(5, 153);
            this.ModifyDefaults.Name = "ModifyDefaults";
            this.ModifyDefaults.Size = new System.Drawing.Size(147, 13);
            this.ModifyDefaults.TabIndex = 0;
            this.ModifyDefaults.TabStop = true;
            this.ModifyDefaults.Text = "Modify default device settings";
            this.ModifyDefaults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ModifyDefaults_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Default network name (*):";
            // 
            // DefaultNetworkName
            // 
            this.DefaultNetworkName.Location = new System.Drawing.Point(16, 67);
            this.DefaultNetworkName.Name = "DefaultNetworkName";
            this.DefaultNetworkName.Size = new System.Drawing.Size(264, 20);
            this.DefaultNetworkName.TabIndex = 2;
            // 
            // labelOverrides
            // 
            this.labelOverrides.Location = new System.Drawing.Point(5, 103);
            this.labelOverrides.Name = "labelOverrides";
            this.labelOverrides.Size = new System.Drawing.Size(275, 44);
            this.labelOverrides.TabIndex = 5;
            this.labelOverrides.Text = "(*) :";
            // 
            // CANCEL
            // 
            this.CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CANCEL.Location = new System.Drawing.Point(205, 183);
            this.CANCEL.Name = "CANCEL";
            this.CANCEL.Size = new System.Drawing.Size(75, 23);
            this.CANCEL.TabIndex = 26;
            this.CANCEL.Text = "Cancel";
            this.CANCEL.UseVisualStyleBackColor = true;
            this.CANCEL.Click += new System.EventHandler(this.CANCEL_Click);
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(119, 183);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 25;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // LimitRangeToZoneLength
            // 
            this.LimitRangeToZoneLength.AutoSize = true;
            this.LimitRangeToZoneLength.Location = new System.Drawing.Point(5, 12);
            this.LimitRangeToZoneLength.Name = "LimitRangeToZoneLength";
            this.LimitRangeToZoneLength.Size = new System.Drawing.Size(194, 17);
            this.LimitRangeToZoneLength.TabIndex = 27;
            this.LimitRangeToZoneLength.Text = "Limit emitter range to zone length (*)";
            this.LimitRangeToZoneLength.UseVisualStyleBackColor = true;
            // 
            // GenericRadioDeviceSettingsUC
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CANCEL;
            this.ClientSize = new System.Drawing.Size(292, 218);
            this.Controls.Add(this.LimitRangeToZoneLength);
            this.Controls.Add(this.CANCEL);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.labelOverrides);
            this.Controls.Add(this.DefaultNetworkName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ModifyDefaults);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GenericRadioDeviceSettingsUC";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Radio protocol settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.LinkLabel ModifyDefaults;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox DefaultNetworkName;
        private System.Windows.Forms.Label labelOverrides;
        private System.Windows.Forms.Button CANCEL;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.CheckBox LimitRangeToZoneLength;
    }
}
