using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Belrivel.IHM
{
	/// <summary>
	/// A part of the studio that receives commands while it is active.
	/// </summary>
	public class ActiveIHMPart
	{
		bool _Active;

		public ActiveIHMPart(string Name)
		{
		}

		/// <summary>
		/// Setting it tells the studio's detector that this part is active, or no longer is.
		/// </summary>
		public bool Active
		{
			get { return _Active; }
			set
			{
				_Active = value;
				ActiveIHMParts.OnActiveChanged(this);
			}
		}

		public virtual void OnCommandClick(Command Command)
		{
		}
	}

	/// <summary>
	/// The detector of the active part: it raises ActiveIHMPartActived with the part that became
	/// active as sender, and NoActiveIHMPart when the active part stops being active.
	/// </summary>
	public class ActiveIHMParts
	{
		static ActiveIHMParts Detector;
		internal static ActiveIHMPart ActivePart;

		public event EventHandler ActiveIHMPartActived;
		public event EventHandler NoActiveIHMPart;

		public ActiveIHMParts()
		{
			Detector = this;
		}

		internal static void OnActiveChanged(ActiveIHMPart Part)
		{
			if (Part.Active)
			{
				ActivePart = Part;
				if (Detector != null && Detector.ActiveIHMPartActived != null)
					Detector.ActiveIHMPartActived(Part, EventArgs.Empty);
			}
			else if (ActivePart == Part)
			{
				ActivePart = null;
				if (Detector != null && Detector.NoActiveIHMPart != null)
					Detector.NoActiveIHMPart(null, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// A command of the menus, tool bars and status bar. A click goes to its persistent parent, or
	/// else to the active document, or else to the part that loaded it.
	/// </summary>
	public class Command
	{
		string Text;
		Image Image;
		Keys ShortcutKeys;
		bool Enabled = true;
		ActiveIHMPart PersistantParent;
		internal ActiveIHMPart LoadingPart;
		ArrayList Items = new ArrayList();

		internal Command(string Text, Image Image, Keys ShortcutKeys)
		{
			this.Text = Text;
			this.Image = Image;
			this.ShortcutKeys = ShortcutKeys;
		}

		public void SetEnabled(ActiveIHMPart Part, bool Enabled)
		{
			this.Enabled = Enabled;
			foreach (ToolStripItem Item in Items)
				Item.Enabled = Enabled;
		}

		public void SetText(object Part, string Text)
		{
			this.Text = Text;
			foreach (ToolStripItem Item in Items)
				Item.Text = Text;
		}

		/// <summary>
		/// The range of the command's progress bars.
		/// </summary>
		public void SetProgressRange(object Part, int Minimum, int Maximum)
		{
			foreach (ToolStripProgressBar Bar in ProgressBars())
			{
				Bar.Minimum = Minimum;
				Bar.Maximum = Maximum;
			}
		}

		public void SetProgressPos(object Part, int Position)
		{
			foreach (ToolStripProgressBar Bar in ProgressBars())
				Bar.Value = Position;
		}

		ArrayList ProgressBars()
		{
			ArrayList Bars = new ArrayList();
			foreach (ToolStripItem Item in Items)
			{
				if (Item is ToolStripProgressBar)
					Bars.Add(Item);
			}
			return Bars;
		}

		public void SetPersistantParent(ActiveIHMPart Part)
		{
			PersistantParent = Part;
		}

		ToolStripItem Attach(ToolStripItem Item)
		{
			Item.Enabled = Enabled;
			Item.Click += new EventHandler(OnClick);
			Items.Add(Item);
			return Item;
		}

		void OnClick(object sender, EventArgs e)
		{
			ActiveIHMPart Target = (PersistantParent != null) ? PersistantParent : Documents.ActiveDocument;
			if (Target == null)
				Target = LoadingPart;
			if (Target != null)
				Target.OnCommandClick(this);
		}

		public ToolStripItem CreateToolButton()
		{
			ToolStripButton Button = new ToolStripButton(Text, Image);
			Button.DisplayStyle = (Image != null) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
			return Attach(Button);
		}

		public ToolStripItem CreateMenuItem()
		{
			ToolStripMenuItem Item = new ToolStripMenuItem(Text, Image);
			Item.ShortcutKeys = ShortcutKeys;
			return Attach(Item);
		}

		public ToolStripItem CreateToolStatusLabel()
		{
			return Attach(new ToolStripStatusLabel(Text));
		}

		public ToolStripItem CreateToolProgressBar()
		{
			return Attach(new ToolStripProgressBar());
		}
	}

	public static class Commands
	{
		static Hashtable All = new Hashtable();

		public static Command LoadCommand(ActiveIHMPart Part, string Text, string Id, string Menu, Image Image)
		{
			return LoadCommand(Part, Text, Id, Menu, Image, Keys.None);
		}

		/// <summary>
		/// The command of that id, made on first load.
		/// </summary>
		public static Command LoadCommand(ActiveIHMPart Part, string Text, string Id, string Menu, Image Image, Keys ShortcutKeys)
		{
			Command c = All[Id] as Command;
			if (c == null)
			{
				c = new Command(Text, Image, ShortcutKeys);
				All[Id] = c;
			}
			if (Part != null)
				c.LoadingPart = Part;
			return c;
		}

		/// <summary>
		/// The command of that id, for a part that drives or follows it.
		/// </summary>
		public static Command Connect(object Part, string Id, string Menu)
		{
			return LoadCommand(null, "", Id, Menu, null);
		}
	}
}
