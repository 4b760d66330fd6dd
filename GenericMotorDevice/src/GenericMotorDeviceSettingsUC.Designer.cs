namespace GenericMotorDevice
{
    partial class GenericMotorDeviceSettingsUC
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Family = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Model = new System.Windows.Forms.ComboBox();
            this.Picture = new System.Windows.Forms.PictureBox();
            this.Modify = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.Picture)).BeginInit();
            this.SuspendLayout();
            // 
            // Family
            // 
            this.Family.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Family.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Family.FormattingEnabled = true;
            this.Family.Location = new System.Drawing.Point(46, 3);
            this.Family.Name = "Family";
            this.Family.Size = new System.Drawing.Size(141, 21);
            this.Family.TabIndex = 0;
            this.Family.SelectedIndexChanged += new System.EventHandler(this.Family_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Family:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Model:";
            // 
            // Model
            // 
            this.Model.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Model.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Model.FormattingEnabled = true;
            this.Model.Location = new System.Drawing.Point(46, 29);
            this.Model.Name = "Model";
            this.Model.Size = new System.Drawing.Size(141, 21);
            this.Model.TabIndex = 1;
            this.Model.SelectedIndexChanged += new System.EventHandler(this.Model_SelectedIndexChanged);
            // 
            // Picture
            // 
            this.Picture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Picture.Location = new System.Drawing.Point(89, 55);
            this.Picture.Name = "Picture";
            this.Picture.Size = new System.Drawing.Size(96, 96);
            this.Picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.Picture.TabIndex = 4;
            this.Picture.TabStop = false;
            // 
            // Modify
            // 
            this.Modify.AutoSize = true;
            this.Modify.Location = new System.Drawing.Point(4, 99);
            this.Modify.Name = "Modify";
            this.Modify.Size = new System.Drawing.Size(38, 13);
            this.Modify.TabIndex = 2;
            this.Modify.TabStop = true;
            this.Modify.Text = "Modify";
            this.Modify.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Modify_LinkClicked);
            // 
            // GenericMotorDeviceSettingsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Modify);
            this.Controls.Add(this.Picture);
            this.Controls.Add(this.Model);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Family);
            this.Name = "GenericMotorDeviceSettingsUC";
            this.Size = new System.Drawing.Size(190, 155);
            ((System.ComponentModel.ISupportInitialize)(this.Picture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox Family;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox Model;
        private System.Windows.Forms.PictureBox Picture;
        private System.Windows.Forms.LinkLabel Modify;
    }
}
