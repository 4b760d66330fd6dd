using System;
using System.Collections;
using System.Windows.Forms;

namespace Belrivel.Log
{
	/// <summary>
	/// The studio's logs, one per class; a log shows in the docking panel whose id is its class.
	/// </summary>
	public class Logs
	{
		public static string ClassOutputs = "output";
		public static string ClassMessages = "messages";

		static Hashtable MessageLists = new Hashtable();

		public static MessageList NewLog(string Class)
		{
			MessageList List = new MessageList(Class);
			MessageLists[Class] = List;
			return List;
		}

		/// <summary>
		/// The log of that class, made when it is asked for the first time.
		/// </summary>
		public static MessageList QueryMessageList(string Class)
		{
			MessageList List = MessageLists[Class] as MessageList;
			return List != null ? List : NewLog(Class);
		}
	}

	public enum MessageTypes
	{
		Error
	}

	public class MessageList
	{
		TextBox Lines;
		Belrivel.IHM.DockingPanel Panel;

		internal MessageList(string Class)
		{
			Lines = new TextBox();
			Lines.Multiline = true;
			Lines.ReadOnly = true;
			Lines.ScrollBars = ScrollBars.Both;
			Lines.Dock = DockStyle.Fill;

			Panel = Belrivel.IHM.DockingPanel.Query(Class);
			if (Panel != null)
				Panel.Page.Controls.Add(Lines);
		}

		/// <summary>
		/// Brings the log's panel to the front of its group.
		/// </summary>
		public void ToFront()
		{
			if (Panel != null)
				Panel.ToFront();
		}

		public void Write(string Text)
		{
			Lines.AppendText(Text);
		}

		public void WriteLine(string Text)
		{
			Write(Text + Environment.NewLine);
		}

		/// <summary>
		/// The line, preceded by its type.
		/// </summary>
		public void WriteLine(MessageTypes Type, string Text)
		{
			WriteLine(Type + ": " + Text);
		}
	}
}
