using System.Collections;

using Belrivel.IHM;

namespace Belrivel.PluginEx
{
	/// <summary>
	/// A document plug-in. The loader makes one when it loads the plug-in's file, so that its
	/// constructor can hook it into the studio, and the project hands it its own data.
	/// </summary>
	public abstract class PluginEx
	{
		/// <summary>
		/// The document plug-ins that the loader made.
		/// </summary>
		public static ArrayList Plugins = new ArrayList();

		public string Name = "";
		internal string Key;

		public PluginEx(string Class, string Service)
		{
			Key = Class + "/" + Service;
		}

		/// <summary>
		/// The new document, or null when it could not be created.
		/// </summary>
		public abstract Document CreateDocument(Category Category, string SuggestedShortName);
		public abstract Document ImportDocument(string DocumentName, string FileFullPath, Category ExpectedCategory, GenericNode DocumentNode);

		/// <summary>
		/// The plug-in's data that the project holds, read (bWrite false) before the project's
		/// documents, or written when the project is saved.
		/// </summary>
		public abstract void SerializeInnerPreProjectData(Hashtable hash, bool bWrite);

		/// <summary>
		/// As SerializeInnerPreProjectData, after the project's documents.
		/// </summary>
		public abstract void SerializeInnerPostProjectData(Hashtable hash, bool bWrite);

		/// <summary>
		/// Called once an opened project has handed out all its data.
		/// </summary>
		public abstract void PostProjectStartup();
	}

	/// <summary>
	/// A kind of document that a plug-in makes.
	/// </summary>
	public class Category
	{
	}
}
