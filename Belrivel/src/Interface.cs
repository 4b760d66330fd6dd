using Belrivel.IHM;

namespace Belrivel
{
	/// <summary>
	/// The studio's own part: it hands the commands it receives to the main window.
	/// </summary>
	public class Interface : ActiveIHMPart
	{
		Form1 MainForm;

		public Interface(Form1 MainForm) : base("Interface")
		{
			this.MainForm = MainForm;
		}

		public override void OnCommandClick(Command Command)
		{
			MainForm.OnCommandClick(Command);
		}
	}
}
