/*
 * A two-choice language picker. The constructor fills the combo box with LanguageItem entries and
 * preselects the language stored in EditorConfig. The OK handler writes the selected entry's
 * Langage value back and saves. Each LanguageItem pairs the display text with the value the code
 * reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belrivel
{
    /// <summary>
    /// Shows the documentation languages. On OK it stores the chosen one in EditorConfig and saves
    /// the config; Cancel leaves the config untouched.
    /// </summary>
    public class DialogChooseLanguage : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox comboBoxLanguage;
        private Button buttonOK;
        private Button buttonCANCEL;

        public DialogChooseLanguage()
        {
            InitializeComponent();

            // English must stay in this list, because ChooseLanguage falls back by calling itself
            // with Langage.EN and would recurse endlessly if no item matched.
            comboBoxLanguage.Items.Add(new LanguageItem("Français", Langage.FR));
            comboBoxLanguage.Items.Add(new LanguageItem("English", Langage.EN));

            // Runs after the items are added, so the stored language can be matched against them.
            ChooseLanguage(EditorConfig.ChoosenLanguage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Selects the item whose Language equals l; when no item matches, English is selected
        /// instead.
        /// </summary>
        private void ChooseLanguage(Langage l)
        {
            bool bFound = false;
            foreach (LanguageItem item in comboBoxLanguage.Items)
            {
                if (item.Language == l)
                {
                    comboBoxLanguage.SelectedItem = item;
                    // The loop stops at the first match, so if two entries shared a Langage value
                    // the earlier one would win.
                    bFound = true; break;
                }
            }

            // Default is English
            if (!bFound) { ChooseLanguage(Langage.EN); }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCANCEL = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Documentation Language:";
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Location = new System.Drawing.Point(12, 25);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(216, 21);
            this.comboBoxLanguage.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(12, 81);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "&Ok";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCANCEL
            // 
            this.buttonCANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCANCEL.Location = new System.Drawing.Point(153, 81);
            this.buttonCANCEL.Name = "buttonCANCEL";
            this.buttonCANCEL.Size = new System.Drawing.Size(75, 23);
            this.buttonCANCEL.TabIndex = 3;
            this.buttonCANCEL.Text = "&Cancel";
            this.buttonCANCEL.UseVisualStyleBackColor = true;
            this.buttonCANCEL.Click += new System.EventHandler(this.buttonCANCEL_Click);
            // 
            // DialogChooseLanguage
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCANCEL;
            this.ClientSize = new System.Drawing.Size(240, 116);
            this.Controls.Add(this.buttonCANCEL);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxLanguage);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogChooseLanguage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Language ...";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The constructor selects an item before the dialog is shown, and DropDownList allows
            // no free text, so SelectedItem holds a LanguageItem here.
            EditorConfig.ChoosenLanguage = ((LanguageItem)comboBoxLanguage.SelectedItem).Language;
            // Setting DialogResult to OK makes ShowDialog report OK to the caller once Close runs.
            EditorConfig.Save();

            DialogResult = DialogResult.OK; Close();
        }

        private void buttonCANCEL_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel; Close();
        }
    }

    /// <summary>
    /// Combo box entry: ToString gives the shown text, Language the value that gets stored.
    /// </summary>
    class LanguageItem
    {
        private string _Text;
        private Langage _l;

        public LanguageItem(string Text, Langage l)
        {
            _Text = Text;
            _l = l;
        }

        /// <summary>
        /// The ComboBox has no DisplayMember set, so it shows each entry through this ToString.
        /// </summary>
        public override string ToString()
        {
            return _Text;
        }

        public Langage Language { get { return _l; } }
    }

}
