/*
 * Dialog for choosing PHX or world output and whether textures are imported. The constructor sets
 * both choices to true. The bAsPHX and bImportTexture properties set or read them, and the
 * CheckedChanged handlers keep the fields in step with the user's clicks, so the values can be
 * read after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace ImportWBT
{
    public partial class Settings : Form
    {
        bool _bAsPHX;
        bool _bImportTexture;

        public Settings()
        {
            InitializeComponent();

            _bAsPHX = true;
            _bImportTexture = true;

            // Checking AsPHX raises its handler, which writes the same true value back; AsWorld
            // starts unchecked.
            AsPHX.Checked = _bAsPHX;
            ImportTexture.Checked = _bImportTexture;
        }

        /// <summary>
        /// The setter also updates the radio buttons, whose CheckedChanged handlers write back the
        /// same value.
        /// </summary>
        public bool bAsPHX
        {
            get
            {
                return _bAsPHX;
            }
            set
            {
                _bAsPHX = value;
                AsPHX.Checked = _bAsPHX;
                AsWorld.Checked = !_bAsPHX;
            }
        }
        public bool bImportTexture
        {
            get
            {
                return _bImportTexture;
            }
            set
            {
                _bImportTexture = value;
                ImportTexture.Checked = _bImportTexture;
            }
        }

        /// <summary>
        /// Only the button being checked writes the field, so the matching uncheck of the other
        /// radio button does not undo the choice.
        /// </summary>
        private void AsPHX_CheckedChanged(object sender, EventArgs e)
        {
            if (AsPHX.Checked) { _bAsPHX = true; }
        }

        private void AsWorld_CheckedChanged(object sender, EventArgs e)
        {
            if (AsWorld.Checked) { _bAsPHX = false; }
        }

        private void ImportTexture_CheckedChanged(object sender, EventArgs e)
        {
            _bImportTexture = ImportTexture.Checked;
        }

        private void OK_Click(object sender, EventArgs e)
        {

        }

    }
}
