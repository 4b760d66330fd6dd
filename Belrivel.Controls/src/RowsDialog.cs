using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belrivel.Controls
{
	/// <summary>
	/// A dialog of labelled rows, with OK and Cancel below them. OK calls Apply, which writes the
	/// rows where they belong, then closes with DialogResult.OK; Cancel changes nothing.
	/// </summary>
	public class RowsDialog : Form
	{
		private int _Top = 12;

		public RowsDialog(string Title)
		{
			Text = Title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
		}

		/// <summary>
		/// Places the control on a new row, with its label on the left, or across the row when the
		/// label is null.
		/// </summary>
		protected C AddRow<C>(string Label, C Control) where C : Control
		{
			if (Label != null)
			{
				Label l = new Label();
				l.AutoSize = true;
				l.Location = new Point(12, _Top + 3);
				l.Text = Label;
				Controls.Add(l);
				Control.Bounds = new Rectangle(150, _Top, 180, 20);
			}
			else
			{
				Control.Location = new Point(12, _Top);
			}
			Controls.Add(Control);
			_Top += Control.Height + 6;
			return Control;
		}

		protected System.Windows.Forms.TextBox AddTextBox(string Label, string Value)
		{
			System.Windows.Forms.TextBox t = new System.Windows.Forms.TextBox();
			t.Text = Value;
			return AddRow(Label, t);
		}

		/// <summary>
		/// A picture file's path, with a button that chooses the file.
		/// </summary>
		protected System.Windows.Forms.TextBox AddPicture(string Label, string Value)
		{
			System.Windows.Forms.TextBox Picture = AddTextBox(Label, Value);
			Picture.Width -= 36;
			Button Browse = new Button();
			Browse.Text = "...";
			Browse.Bounds = new Rectangle(Picture.Right + 6, Picture.Top, 30, 20);
			Browse.Click += delegate
			{
				OpenFileDialog d = new OpenFileDialog();
				d.Filter = "Pictures|*.bmp;*.gif;*.jpg;*.jpeg;*.png|All files|*.*";
				if (d.ShowDialog() == DialogResult.OK)
				{
					Picture.Text = d.FileName;
				}
			};
			Controls.Add(Browse);
			return Picture;
		}

		/// <summary>
		/// A value out of the range shows as its nearest bound.
		/// </summary>
		protected System.Windows.Forms.NumericUpDown AddNumeric(string Label, double Minimum, double Maximum, int DecimalPlaces, double Value)
		{
			System.Windows.Forms.NumericUpDown n = new System.Windows.Forms.NumericUpDown();
			n.DecimalPlaces = DecimalPlaces;
			n.Increment = (decimal)Math.Pow(10, -DecimalPlaces);
			n.Minimum = (decimal)Minimum;
			n.Maximum = (decimal)Maximum;
			n.Value = (decimal)Math.Max(Minimum, Math.Min(Maximum, Value));
			return AddRow(Label, n);
		}

		protected CheckBox AddCheckBox(string Text, bool Value)
		{
			CheckBox c = new CheckBox();
			c.AutoSize = true;
			c.Text = Text;
			c.Checked = Value;
			return AddRow(null, c);
		}

		protected ComboBox AddComboBox(string Label, Array Values, object Value)
		{
			ComboBox c = new ComboBox();
			c.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (object v in Values)
			{
				c.Items.Add(v);
			}
			c.SelectedItem = Value;
			return AddRow(Label, c);
		}

		/// <summary>
		/// The OK and Cancel buttons go below the last row; the dialog is as wide as its widest row.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			Button OK = new Button();
			OK.Text = "OK";
			OK.Location = new Point(174, _Top + 6);
			OK.Click += new EventHandler(OK_Click);
			Button Cancel = new Button();
			Cancel.Text = "Cancel";
			Cancel.DialogResult = DialogResult.Cancel;
			Cancel.Location = new Point(255, _Top + 6);
			Controls.Add(OK);
			Controls.Add(Cancel);
			AcceptButton = OK;
			CancelButton = Cancel;
			int Width = 342;
			foreach (Control c in Controls)
			{
				Width = Math.Max(Width, c.Right + 12);
			}
			ClientSize = new Size(Width, _Top + 41);
			base.OnLoad(e);
		}

		private void OK_Click(object sender, EventArgs e)
		{
			Apply();
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Writes the rows where they belong.
		/// </summary>
		protected virtual void Apply()
		{
		}
	}
}
