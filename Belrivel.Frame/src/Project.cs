using System;
using System.Collections;

namespace Belrivel.Project
{
	/// <summary>
	/// The studio's project: a .mdsp file in the studio's XML form.
	/// </summary>
	public class Project
	{
		public static string ProjectDocumentType = "ProjectDocument";

		/// <summary>
		/// Raised when the project's file path changes.
		/// </summary>
		public event EventHandler EventFullPathChanged2;

		string _ProjectFilePath = "";
		Hashtable Data = new Hashtable();

		public Project(System.Windows.Forms.Form MainForm)
		{
		}

		public string ProjectFilePath
		{
			get { return _ProjectFilePath; }
		}

		public string Name
		{
			get { return _ProjectFilePath; }
		}

		/// <summary>
		/// False, leaving the project as it was, when the file can't be read as a project.
		/// </summary>
		public bool ConstructFromFile(string FileName)
		{
			Hashtable Hash;
			try
			{
				Hash = Belrivel.XML.XML.ReadFromFile(FileName, ProjectDocumentType);
			}
			catch (Exception)
			{
				return false;
			}

			if (Hash == null)
				return false;

			Data = Hash;
			SerializePlugins(false);
			SetProjectFilePath(FileName);
			foreach (Belrivel.PluginEx.PluginEx p in Belrivel.PluginEx.PluginEx.Plugins)
				p.PostProjectStartup();
			return true;
		}

		public void SaveProject()
		{
			SerializePlugins(true);
			if (_ProjectFilePath != "")
				Belrivel.XML.XML.SaveInFile(Data, _ProjectFilePath, ProjectDocumentType);
		}

		public void SaveProjectAs(string FileName)
		{
			SerializePlugins(true);
			Belrivel.XML.XML.SaveInFile(Data, FileName, ProjectDocumentType);
			SetProjectFilePath(FileName);
		}

		/// <summary>
		/// Reads or writes each document plug-in's pre-project, then post-project data, each a table
		/// of its own in the project.
		/// </summary>
		void SerializePlugins(bool bWrite)
		{
			foreach (string Stage in new string[] { "PreProjectData", "PostProjectData" })
			{
				foreach (Belrivel.PluginEx.PluginEx p in Belrivel.PluginEx.PluginEx.Plugins)
				{
					string Key = Stage + ":" + p.Key;
					if (bWrite || !(Data[Key] is Hashtable))
						Data[Key] = new Hashtable();
					if (Stage == "PreProjectData")
						p.SerializeInnerPreProjectData((Hashtable)Data[Key], bWrite);
					else
						p.SerializeInnerPostProjectData((Hashtable)Data[Key], bWrite);
				}
			}
		}

		void SetProjectFilePath(string FileName)
		{
			_ProjectFilePath = FileName;
			if (EventFullPathChanged2 != null)
				EventFullPathChanged2(this, EventArgs.Empty);
		}

		public void Dispose()
		{
			Data.Clear();
		}
	}
}
