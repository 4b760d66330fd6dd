// DocumentHTMLPlugin.cs

using System;
using System.Collections;
using System.Windows.Forms;
using Belrivel.IHM;
using Belrivel.HTMLDocument;
using Belrivel.PluginEx;

namespace Belrivel.HTMLDocument
{
	/// <summary>
	/// DocumentHTMLPlugin 
	/// 
	/// plugin for the HTML viewer.
	/// </summary>

	public class DocumentHTMLPlugin : Belrivel.PluginEx.PluginEx
	{
		/// <summary>
		/// The two strings passed to the base constructor are the same ones returned by GetClass
		/// and GetClassService in Instance.
		/// </summary>
		public DocumentHTMLPlugin() : base( "viewer", "browser" )
		{
			// This PlugIn Name
			Name = "Browser Viewer";
		}

		/// <summary>
		/// Ignores SuggestedShortName and builds every new viewer with the fixed name "HTML
		/// Document" and an empty file path.
		/// </summary>
		public override Belrivel.IHM.Document CreateDocument( Category Category, string SuggestedShortName )
		{
			Belrivel.IHM.Document document;
			document = new DocumentHTMLViewer( Category, "HTML Document", "" );
			return document;
		}

		public override Belrivel.IHM.Document ImportDocument( string DocumentName, string FileFullPath, Category ExpectedCategory, GenericNode DocumentNode )
		{
			// Always returns null, whatever file is given.
			Belrivel.IHM.Document document = null;

			return document;
		}

		/// <summary>
		/// Both serialization hooks are empty, so the plugin writes and reads no project data.
		/// </summary>
		public override void SerializeInnerPreProjectData( Hashtable hash, bool bWrite )
		{
		}

		public override void SerializeInnerPostProjectData( Hashtable hash, bool bWrite )
		{
		}


		public override void PostProjectStartup()
		{
		}
	}

	public class Instance
	{
		// Get an instance of the PlugIn
		public static object CreateInstance ( UInt64 renderHandle, UInt64 nodeHandle )
		{
			// Both handles are ignored, and each call returns a new plugin.
			DocumentHTMLPlugin htmlPlugin = new DocumentHTMLPlugin();
			return htmlPlugin;
		}

		/// <summary>
		/// Must stay equal to the class string given to the base constructor.
		/// </summary>
		private static string GetClass()
		{
			return "viewer";
		}

		private static string GetClassService()
		{
			return "browser";
		}
	}
}
