using System;
using System.IO;

using Belrivel.PHX.IHM;
using Belrivel.Static;

namespace Belrivel.PHX
{
	public class Instance
	{
		public static object CreateInstance(UInt64 RenderHandle, UInt64 NodeHandle)
		{
			return new PHXPlugin();
		}

		public static string GetClass()
		{
			return "modeler";
		}

		public static string GetClassService()
		{
			return "physics";
		}
	}

	/// <summary>
	/// The physics modeler: it makes the PHX documents (.mphx) and world documents (.mworld).
	/// </summary>
	public class PHXPlugin
	{
		/// <summary>
		/// A new document of that extension, named Name, in the current project's folder; null
		/// when no project is open or the extension is not one of the modeler's.
		/// </summary>
		public object CreateDocumentFromCategoryExtention(string Extension, string Name)
		{
			if (Files.CurrentProjectFilePath == "" || (Extension != "mphx" && Extension != "mworld"))
				return null;

			return new DocumentPHX(Name, Path.Combine(Path.GetDirectoryName(Files.CurrentProjectFilePath), Name + "." + Extension));
		}
	}
}
