// Stand-in for the Crownwood.DotNetMagic library: its tab control is a Windows Forms tab control
// that keeps the look settings the studio gives it; the docking states name the window sides.
namespace Crownwood.DotNetMagic.Common
{
	public enum VisualStyle { IDE2005 }
}

namespace Crownwood.DotNetMagic.Docking
{
	public enum State { DockLeft, DockRight, DockBottom }
}

namespace Crownwood.DotNetMagic.Controls
{
	using Crownwood.DotNetMagic.Common;

	public enum VisualAppearance { MultiDocument }

	public class TabControl : System.Windows.Forms.TabControl
	{
		public bool PositionTop { get; set; }
		public bool OfficeDockSides { get; set; }
		public bool OfficeHeaderBorder { get; set; }
		public bool ShowDropSelect { get; set; }
		public bool TextTips { get; set; }
		public new VisualAppearance Appearance { get; set; }
		public System.Drawing.Text.HotkeyPrefix HotkeyPrefix { get; set; }
		public VisualStyle Style { get; set; }
	}
}
