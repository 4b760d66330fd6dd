using Belrivel.IHM;

namespace Belrivel.Material
{
	/// <summary>
	/// The material edition active part
	/// </summary>
	public class MaterialPluginActiveIHMPart : ActiveIHMPart
	{
	/// <summary>
	/// Constructor
	/// </summary>
		public MaterialPluginActiveIHMPart()
			: base("Material Editor")
		{
			Active = true;
		}
		
		/// <summary>
		/// If a command is triggered and this active part is activated, then this
		/// callback is invoked.
		/// </summary>
		/// <param name="Command">The command that was clicked</param>
		public override void OnCommandClick(Command Command)
		{
			// A new list is built on every click with no material to edit and not in selection
			// mode, so Cancel starts disabled.
			MaterialList ML = new MaterialList(null, false);

			// Modal: the command does not return until the list window is closed, then the
			// window is released.
			ML.ShowDialog();
			ML.Dispose();
		}
	}
}
