namespace WizardGenericDevices
{
    partial class GenericGyroSettingsUC
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxAxis = new System.Windows.Forms.ComboBox();
            this._Axis = new global::WizardGenericDevices.GyroAxisSettingsUC();
            this.GravitySensitive = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxAxis
            // 
            this.comboBoxAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxis.FormattingEnabled = true;
            this.comboBoxAxis.Location = new System.Drawing.Point(6, 19);
            this.comboBoxAxis.Name = "comboBoxAxis";
            this.comboBoxAxis.Size = new System.Drawing.Size(154, 21);
            this.comboBoxAxis.TabIndex = 0;
            this.comboBoxAxis.SelectedIndexChanged += new System.EventHandler(this.comboBoxAxis_SelectedIndexChanged);
            // 
            // _Axis
            // 
            this._Axis.Location = new System.Drawing.Point(6, 46);
            this._Axis.Name = "_Axis";
            this._Axis.Size = new System.Drawing.Size(276, 249);
            this._Axis.TabIndex = 1;
            // 
            // GravitySensitive
            // 
            this.GravitySensitive.AutoSize = true;
            this.GravitySensitive.Location = new System.Drawing.Point(3, 4);
            this.GravitySensitive.Name = "GravitySensitive";
            this.GravitySensitive.Size = new System.Drawing.Size(103, 17);
            this.GravitySensitive.TabIndex = 0;
            this.GravitySensitive.Text = "Gravity sensitive";
            this.GravitySensitive.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxAxis);
            this.groupBox1.Controls.Add(this._Axis);
            this.groupBox1.Location = new System.Drawing.Point(3, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(288, 309);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Axis settings";
            // 
            // GenericGyroSettingsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.GravitySensitive);
            this.Name = "GenericGyroSettingsUC";
            this.Size = new System.Drawing.Size(303, 357);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxAxis;
        private GyroAxisSettingsUC _Axis;
        private System.Windows.Forms.CheckBox GravitySensitive;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
