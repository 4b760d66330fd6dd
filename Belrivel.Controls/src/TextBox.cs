namespace Belrivel.Controls
{
	/// <summary>
	/// Text box whose text is set and read through calls, as the auto variables edit it.
	/// </summary>
	public class TextBox : System.Windows.Forms.TextBox
	{
		public void SetText(string s)
		{
			Text = s;
		}

		public string GetText()
		{
			return Text;
		}
	}
}
