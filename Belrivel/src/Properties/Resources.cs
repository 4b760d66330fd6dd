using System.Drawing;

namespace Belrivel.Properties
{
	/// <summary>
	/// The studio's embedded resources.
	/// </summary>
	internal static class Resources
	{
		internal static Icon App
		{
			get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("Belrivel.Properties.App.ico")); }
		}
	}
}
