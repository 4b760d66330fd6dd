namespace GenericEmitterReceiverDevice
{
    partial class GenericIREmitterReceiverSettings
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
            this.LimitRangeToZoneLength = new System.Windows.Forms.CheckBox();
            this.CANCEL = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.ModifyDefaults = new System.Windows.Forms.LinkLabel();
            this.labelOverrides = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LimitRangeToZoneLength
            // 
            this.LimitRangeToZoneLength.AutoSize = true;
            this.LimitRangeToZoneLength.Location = new System.Drawing.Point(12, 12);
            this.LimitRangeToZoneLength.Name = "LimitRangeToZoneLength";
            this.LimitRangeToZoneLength.Size = new System.Drawing.Size(194, 17);
            this.LimitRangeToZoneLength.TabIndex = 0;
            this.LimitRangeToZoneLength.Text = "Limit emitter range to zone length (*)";
            this.LimitRangeToZoneLength.UseVisualStyleBackColor = true;
            // 
            // CANCEL
            // 
            this.CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CANCEL.Location = new System.Drawing.Point(236, 162);
            this.CANCEL.Name = "CANCEL";
            this.CANCEL.Size = new System.Drawing.Size(75, 23);
            this.CANCEL.TabIndex = 28;
            this.CANCEL.Text = "Cancel";
            this.CANCEL.UseVisualStyleBackColor = true;
            this.CANCEL.Click += new System.EventHandler(this.CANCEL_Click);
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(150, 162);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 27;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // ModifyDefaults
            // 
            this.ModifyDefaults.AutoSize = true;
            this.ModifyDefaults.Location = new System.Drawing.Point(12, 45);
            this.ModifyDefaults.Name = "ModifyDefaults";
            this.ModifyDefaults.Size = new System.Drawing.Size(147, 13);
            this.ModifyDefaults.TabIndex = 29;
            this.ModifyDefaults.TabStop = true;
            this.ModifyDefaults.Text = "Modify default device settings";
            this.ModifyDefaults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ModifyDefaults_LinkClicked_1);
            // 
            // labelOverrides
            // 
            this.labelOverrides.Location = new System.Drawing.Point(12, 93);
            this.labelOverrides.Name = "labelOverrides";
            this.labelOverrides.Size = new System.Drawing.Size(275, 44);
            this.labelOverrides.TabIndex = 30;
            this.labelOverrides.Text = "(*) :";
            // 
            // GenericIREmitterReceiverSettings
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CANCEL;
            this.ClientSize = new System.Drawing.Size(323, 197);
            this.Controls.Add(this.labelOverrides);
            this.Controls.Add(this.ModifyDefaults);
            this.Controls.Add(this.CANCEL);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.LimitRangeToZoneLength);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GenericIREmitterReceiverSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Infrared emitter/receiver";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox LimitRangeToZoneLength;
        private System.Windows.Forms.Button CANCEL;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.LinkLabel ModifyDefaults;
        private System.Windows.Forms.Label labelOverrides;
    }
}
