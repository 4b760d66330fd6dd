// DocumentHTMLViewer.cs

using System;
using Belrivel.IHM;
using Belrivel.HTMLDocument;
using Belrivel.PluginEx;
using System.IO;
using System.Windows.Forms;

namespace Belrivel.HTMLDocument
{
	/// <summary>
	/// DocumentHTMLViewer
	/// 
	/// Viewer of HTML document class.
	/// </summary>

	public class DocumentHTMLViewer : Belrivel.IHM.Document
	{
		private WebBrowser WebBrowserForm;
		private Command    SaveCommand;
		private Command    SaveAsCommand;

		public DocumentHTMLViewer( Category Category, string Name, string FileFullPath ) : base( Category, Name, FileFullPath )
		{
			AutomaticDocumentPageTitle = true;
		
			SaveCommand   = Commands.Connect( this, "save", "File" );
			SaveAsCommand = Commands.Connect( this, "saveas", "File" );

			SaveCommand.SetEnabled( this, true );
			SaveAsCommand.SetEnabled( this, true );

			Active = false;
			WebBrowserForm = null;
		}


		public override System.Windows.Forms.Control DoOpen()
		{
			// A second open call skips setup and hands back the same browser control.
			if ( !Opened )
			{
				if ( WebBrowserForm == null )
				{
					WebBrowserForm = new WebBrowser();
				}
				Active = true;

				// The command text comes from Name, so this must run before the user sees the
				// menu.
				DoSaveCommandsText();

				Opened = true;
				Modified = false;
			}
			return WebBrowserForm;
		}

		public override void DoClose()
		{
			// Drops only the reference. The next DoOpen builds a fresh browser, so the loaded page
			// is lost.
			WebBrowserForm = null;
			Active = false;
			Opened = false;
		}


		public override void DoSave()
		{
			Modified = false;
		}

		public override void DoSaveForCreation()
		{
			Modified = false;
		}

		public override bool DoAcceptClose()
		{
			return true;
		}

		public override void DoDispose()
		{
			// Nothing else than GC because very small internal resources required.
		}

		public override void OnCommandClick( Command Command )
		{
			if ( Command == SaveCommand )
			{
				try
				{
					// The empty path given at creation makes this throw, which sends the first
					// save to Save As. The page is read first, and throws when the document is
					// not open because the browser is then null; the file is then not touched.
					File.WriteAllText( FileName, WebBrowserForm.DocumentText );
				}
				catch ( Exception )
				{
					OnCommandClick( SaveAsCommand );
				}
			}
			
			if ( Command == SaveAsCommand )
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.FileName = FileName;
				saveFileDialog.DefaultExt = "html";
				try
				{
					// GetDirectoryName throws on an invalid path, so the fallback is the current
					// directory.
					saveFileDialog.InitialDirectory = Path.GetDirectoryName( FileName );
				}
				catch ( Exception )
				{
					saveFileDialog.InitialDirectory = ".";
				}

				// Startup the save dialog !
				if ( saveFileDialog.ShowDialog() == DialogResult.OK )
				{
					AutomaticDocumentPageTitleIsFileName = true;
					try
					{
						string FileFullPath = saveFileDialog.FileName;

						File.WriteAllText( FileFullPath, WebBrowserForm.DocumentText );
		
						// The name and path change only after a successful write. A failed write
						// leaves both unchanged and is reported.
						FileName = saveFileDialog.FileName;
						Name = Path.GetFileName( saveFileDialog.FileName );

					}
					catch ( Exception exception )
					{
						MessageBox.Show( "Unable to save " + saveFileDialog.FileName + " cause:\n" + exception.Message, Name, MessageBoxButtons.OK, MessageBoxIcon.Hand );
					}
				}

				// Runs even after a cancel, so the menu text stays in step with Name.
				DoSaveCommandsText();
			}
		}

		private void DoSaveCommandsText()
		{
			SaveAsCommand.SetText( this, "Save " + Name + " As..." );
			SaveCommand.SetText( this, "Save " + Name );
		}

		public bool NavigateURL( string Url )
		{
			if ( WebBrowserForm != null )
			{
				WebBrowserForm.Navigate( Url );
			}

			// False means the document is not open and the request was dropped.
			return WebBrowserForm != null;
		}

		public bool SetHTMLBuffer( string HTMLBuffer )
		{
			if ( WebBrowserForm != null )
			{
				WebBrowserForm.DocumentText = HTMLBuffer;
			}

			return WebBrowserForm != null;
		}
	}
}
