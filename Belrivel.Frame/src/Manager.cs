using System;
using System.Collections;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;

namespace Belrivel.IHM
{
	/// <summary>
	/// The studio's visual manager: it holds the main window's menu bar, status bar, tool strips,
	/// content panel and documents tab, where menus, panels and documents take their place.
	/// </summary>
	public class Manager
	{
		public static VisualStyle GlobalVisualStyle = VisualStyle.IDE2005;

		internal static Manager Current;

		internal MenuStrip MenuBar;
		internal Control ContentPanel;
		internal TabControl DocumentsTab;

		public Manager(Crownwood.DotNetMagic.Controls.TabControl MainTab, MenuStrip MenuBar, StatusStrip StatusBar, ToolStripContainer ToolStrips, ToolStripContentPanel ContentPanel, Crownwood.DotNetMagic.Controls.TabControl DocumentsTab)
		{
			this.MenuBar = MenuBar;
			this.ContentPanel = ContentPanel;
			this.DocumentsTab = DocumentsTab;

			DocumentsTab.SelectedIndexChanged += new EventHandler(Documents.OnSelectedDocumentChanged);

			Current = this;
		}
	}

	/// <summary>
	/// A panel docked on a side of the content panel. Panels made on a group panel share its dock
	/// as tabs.
	/// </summary>
	public class DockingPanel
	{
		static Hashtable Panels = new Hashtable();

		internal TabPage Page;
		TabControl Group;

		public DockingPanel(Manager Manager, string Title, string Id, State DockState)
		{
			Group = new TabControl();
			Splitter GroupSplitter = new Splitter();

			if (DockState == State.DockBottom)
			{
				Group.Dock = GroupSplitter.Dock = DockStyle.Bottom;
				Group.Height = 150;
			}
			else
			{
				Group.Dock = GroupSplitter.Dock = (DockState == State.DockLeft) ? DockStyle.Left : DockStyle.Right;
				Group.Width = 220;
			}

			Manager.ContentPanel.Controls.Add(GroupSplitter);
			Manager.ContentPanel.Controls.Add(Group);
			// The documents tab fills what the docks leave, so it is laid out last.
			Manager.DocumentsTab.BringToFront();

			AddPage(Title, Id);
		}

		public DockingPanel(DockingPanel GroupPanel, string Title, string Id)
		{
			Group = GroupPanel.Group;
			AddPage(Title, Id);
		}

		void AddPage(string Title, string Id)
		{
			Page = new TabPage(Title);
			Page.Name = Id;
			Group.TabPages.Add(Page);
			Panels[Id] = this;
		}

		internal static DockingPanel Query(string Id)
		{
			return Panels[Id] as DockingPanel;
		}

		internal void ToFront()
		{
			Group.SelectedTab = Page;
		}

		public ImageList ImageList
		{
			get { return Group.ImageList; }
			set { Group.ImageList = value; }
		}

		public int ImageIndex
		{
			get { return Page.ImageIndex; }
			set { Page.ImageIndex = value; }
		}
	}

	public enum MenuPositions { NORMAL, LAST }

	/// <summary>
	/// A menu of the menu bar. A LAST menu stays at the end; the others go before it.
	/// </summary>
	public class Menu : ToolStripMenuItem
	{
		internal MenuPositions Position;

		public Menu(string Name, string Text) : this(Name, Text, MenuPositions.NORMAL)
		{
		}

		public Menu(string Name, string Text, MenuPositions Position) : base(Text)
		{
			this.Name = Name;
			this.Position = Position;

			ToolStripItemCollection Items = Manager.Current.MenuBar.Items;
			int Index = Items.Count;
			if (Position != MenuPositions.LAST)
			{
				while (Index > 0 && Items[Index - 1] is Menu && ((Menu)Items[Index - 1]).Position == MenuPositions.LAST)
					Index--;
			}
			Items.Insert(Index, this);
			Menus.All.Add(this);
		}
	}

	public static class Menus
	{
		internal static ArrayList All = new ArrayList();

		/// <summary>
		/// The menu of that name; when there is none, a new one if Create, else null.
		/// </summary>
		public static Menu QueryMenu(string Name, bool Create)
		{
			foreach (Menu m in All)
			{
				if (m.Name == Name)
					return m;
			}
			return Create ? new Menu(Name, Name) : null;
		}
	}
}
