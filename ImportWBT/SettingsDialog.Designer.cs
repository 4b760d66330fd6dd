namespace ImportWBT
{
    partial class Settings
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
            this.AsPHX = new System.Windows.Forms.RadioButton();
            this.AsWorld = new System.Windows.Forms.RadioButton();
            this.goupbox = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ImportTexture = new System.Windows.Forms.CheckBox();
            this.OK = new System.Windows.Forms.Button();
            this.CANCEL = new System.Windows.Forms.Button();
            this.goupbox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // AsPHX
            // 
            this.AsPHX.AutoSize = true;
            this.AsPHX.Location = new System.Drawing.Point(16, 18);
            this.AsPHX.Name = "AsPHX";
            this.AsPHX.Size = new System.Drawing.Size(93, 17);
            this.AsPHX.TabIndex = 0;
            this.AsPHX.TabStop = true;
            this.AsPHX.Text = "Import as PHX";
            this.AsPHX.UseVisualStyleBackColor = true;
            this.AsPHX.CheckedChanged += new System.EventHandler(this.AsPHX_CheckedChanged);
            // 
            // AsWorld
            // 
            this.AsWorld.AutoSize = true;
            this.AsWorld.Location = new System.Drawing.Point(16, 41);
            this.AsWorld.Name = "AsWorld";
            this.AsWorld.Size = new System.Drawing.Size(99, 17);
            this.AsWorld.TabIndex = 1;
            this.AsWorld.TabStop = true;
            this.AsWorld.Text = "Import as World";
            this.AsWorld.UseVisualStyleBackColor = true;
            this.AsWorld.CheckedChanged += new System.EventHandler(this.AsWorld_CheckedChanged);
            // 
            // goupbox
            // 
            this.goupbox.Controls.Add(this.AsWorld);
            this.goupbox.Controls.Add(this.AsPHX);
            this.goupbox.Location = new System.Drawing.Point(6, 3);
            this.goupbox.Name = "goupbox";
            this.goupbox.Size = new System.Drawing.Size(235, 76);
            this.goupbox.TabIndex = 2;
            this.goupbox.TabStop = false;
            this.goupbox.Text = "Output";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ImportTexture);
            this.groupBox1.Location = new System.Drawing.Point(6, 80);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(235, 54);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Files";
            // 
            // ImportTexture
            // 
            this.ImportTexture.AutoSize = true;
            this.ImportTexture.Location = new System.Drawing.Point(13, 24);
            this.ImportTexture.Name = "ImportTexture";
            this.ImportTexture.Size = new System.Drawing.Size(202, 17);
            this.ImportTexture.TabIndex = 0;
            this.ImportTexture.Text = "Import textures at PHX/world location";
            this.ImportTexture.UseVisualStyleBackColor = true;
            this.ImportTexture.CheckedChanged += new System.EventHandler(this.ImportTexture_CheckedChanged);
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Location = new System.Drawing.Point(247, 11);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(64, 22);
            this.OK.TabIndex = 4;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // CANCEL
            // 
            this.CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CANCEL.Location = new System.Drawing.Point(247, 39);
            this.CANCEL.Name = "CANCEL";
            this.CANCEL.Size = new System.Drawing.Size(64, 22);
            this.CANCEL.TabIndex = 5;
            this.CANCEL.Text = "Cancel";
            this.CANCEL.UseVisualStyleBackColor = true;
            // 
            // Settings
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CANCEL;
            this.ClientSize = new System.Drawing.Size(323, 140);
            this.Controls.Add(this.CANCEL);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.goupbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Settings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WBT files import settings";
            this.goupbox.ResumeLayout(false);
            this.goupbox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton AsPHX;
        private System.Windows.Forms.RadioButton AsWorld;
        private System.Windows.Forms.GroupBox goupbox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ImportTexture;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button CANCEL;
    }
}
