/*
 * Builds a fixed-size About box in code: a label with the name, version and build from Version,
 * one per line, and an OK button that closes it with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Belrivel
{
	/// <summary>
	/// Shows the studio's name, version and build.
	/// </summary>
	public class DialogAbout : Form
	{
		private Label labelVersion;
		private Button buttonOK;

		public DialogAbout()
		{
			Belrivel.CommonsManaged.Version V = new Belrivel.CommonsManaged.Version();

			labelVersion = new Label();
			labelVersion.Location = new Point(12, 12);
			labelVersion.Size = new Size(296, 48);
			labelVersion.Text = V.CommercialName + "\n" + V.VersionString + "\n" + V.BuildText;

			buttonOK = new Button();
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(233, 68);
			buttonOK.Text = "&Ok";

			// Enter presses OK, so the dialog also closes from the keyboard.
			AcceptButton = buttonOK;
			ClientSize = new Size(320, 100);
			Controls.Add(labelVersion);
			Controls.Add(buttonOK);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			// Opens centred on the form that shows it.
			StartPosition = FormStartPosition.CenterParent;
			Text = "About";
		}
	}
}
