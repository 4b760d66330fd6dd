/*
 * Modal form that shows the settings control a plugin returns from GetSettingsUC and sizes itself
 * around it, above the OK and Cancel buttons. Each button closes the form with its matching
 * DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belrivel.PluginAutoSettings
{
	public class AutoSettingsDialog : Form
	{
		private AutoSettings _PluginToDisplay;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCANCEL;

		public AutoSettingsDialog()
		{
			InitializeComponent();

		}

		public AutoSettingsDialog(AutoSettings PluginToDisplay)
		{
			InitializeComponent();
			_PluginToDisplay = PluginToDisplay;
		}

		/// <summary>
		/// Runs when the form loads. If the plugin gives no control, the dialog ends at once as
		/// Cancel. Otherwise a 300 by 200 control makes the form 310 by 250, with the extra 40 left
		/// for the buttons anchored at the bottom right.
		/// </summary>
		private void AutoSettingsDialog_Load(object sender, EventArgs e)
		{
			UserControl c = _PluginToDisplay.GetSettingsUC();
			if (c == null)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
			else
			{
				this.Width = c.Width + 10;
				this.Height = c.Height + 10 + 40; //40 for buttons
				this.Controls.Add(c);
				c.Dock = DockStyle.Top;
			}
			// Drops the plugin reference after loading, so the form no longer refers to it; the
			// added control stays on the form.
			_PluginToDisplay = null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCANCEL = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(123, 213);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(60, 22);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "&Ok";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCANCEL
			// 
			this.buttonCANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCANCEL.Location = new System.Drawing.Point(201, 213);
			this.buttonCANCEL.Name = "buttonCANCEL";
			this.buttonCANCEL.Size = new System.Drawing.Size(60, 22);
			this.buttonCANCEL.TabIndex = 1;
			this.buttonCANCEL.Text = "&Cancel";
			this.buttonCANCEL.UseVisualStyleBackColor = true;
			// 
			// AutoSettingsDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCANCEL;
			this.ClientSize = new System.Drawing.Size(266, 241);
			this.Controls.Add(this.buttonCANCEL);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AutoSettingsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AutoSettingsDialog";
			this.Load += new System.EventHandler(this.AutoSettingsDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
