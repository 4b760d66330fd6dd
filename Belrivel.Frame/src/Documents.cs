using System;
using System.Collections;
using System.Windows.Forms;

namespace Belrivel.IHM
{
	/// <summary>
	/// A document of the studio, shown in a tab of the documents tab while it is open.
	/// </summary>
	public abstract class Document : ActiveIHMPart
	{
		string _Name;
		public string FileName;
		public bool Opened;
		public bool Modified;

		/// <summary>
		/// When set, the document's tab takes a new name as its title, or its file's name when
		/// AutomaticDocumentPageTitleIsFileName is set.
		/// </summary>
		public bool AutomaticDocumentPageTitle;
		public bool AutomaticDocumentPageTitleIsFileName;

		public Document(string Name, string FileFullPath) : base(Name)
		{
			this.Name = Name;
			this.FileName = FileFullPath;
		}

		public Document(Belrivel.PluginEx.Category Category, string Name, string FileFullPath) : this(Name, FileFullPath)
		{
		}

		public string Name
		{
			get { return _Name; }
			set
			{
				_Name = value;
				if (AutomaticDocumentPageTitle)
					Documents.SetTitle(this, AutomaticDocumentPageTitleIsFileName ? System.IO.Path.GetFileName(FileName) : value);
			}
		}

		/// <summary>
		/// The control that shows the document.
		/// </summary>
		public abstract Control DoOpen();
		public abstract void DoClose();
		public abstract void DoSave();

		/// <summary>
		/// Saves the document that was just created.
		/// </summary>
		public virtual void DoSaveForCreation()
		{
		}

		/// <summary>
		/// False keeps the document open.
		/// </summary>
		public abstract bool DoAcceptClose();
		public abstract void DoDispose();

		/// <summary>
		/// Releases the document's Direct3D objects before the device is reset.
		/// </summary>
		public virtual void DisposeD3DObjects()
		{
		}

		/// <summary>
		/// Makes the document's Direct3D objects again after the device is reset.
		/// </summary>
		public virtual void RestoreD3DObjects()
		{
		}
	}

	/// <summary>
	/// A node of the project's tree, from which a document is imported.
	/// </summary>
	public class GenericNode
	{
	}

	public class DocumentAssociation
	{
		public Document Document;
		internal TabPage Page;
	}

	public static class Documents
	{
		public static ArrayList DocumentsAssociations = new ArrayList();

		static TabControl Tab
		{
			get { return Manager.Current.DocumentsTab; }
		}

		/// <summary>
		/// The document of the selected tab, or null.
		/// </summary>
		public static Document ActiveDocument
		{
			get
			{
				foreach (DocumentAssociation da in DocumentsAssociations)
				{
					if (da.Page == Tab.SelectedTab)
						return da.Document;
				}
				return null;
			}
		}

		/// <summary>
		/// Opens the document in a new tab, or selects its tab when it is shown already.
		/// </summary>
		public static void DisplayDocument(Document Document)
		{
			foreach (DocumentAssociation da in DocumentsAssociations)
			{
				if (da.Document == Document)
				{
					Tab.SelectedTab = da.Page;
					return;
				}
			}

			DocumentAssociation Association = new DocumentAssociation();
			Association.Document = Document;
			Association.Page = new TabPage(Document.Name);

			Control View = Document.DoOpen();
			View.Dock = DockStyle.Fill;
			Association.Page.Controls.Add(View);

			DocumentsAssociations.Add(Association);
			Tab.TabPages.Add(Association.Page);
			Tab.SelectedTab = Association.Page;
			// The first tab of an empty tab control is selected without a SelectedIndexChanged.
			OnSelectedDocumentChanged(null, EventArgs.Empty);
		}

		/// <summary>
		/// Closes the document when it accepts it: its tab goes and it is disposed.
		/// </summary>
		public static void CloseDocument(Document Document)
		{
			if (Document.DoAcceptClose())
				Remove(Document);
		}

		public static void DisposeAllDocuments()
		{
			foreach (DocumentAssociation da in DocumentsAssociations.ToArray())
				Remove(da.Document);
		}

		static void Remove(Document Document)
		{
			foreach (DocumentAssociation da in DocumentsAssociations)
			{
				if (da.Document == Document)
				{
					Document.DoClose();
					DocumentsAssociations.Remove(da);
					Tab.TabPages.Remove(da.Page);
					Document.DoDispose();
					break;
				}
			}
		}

		internal static void SetTitle(Document Document, string Title)
		{
			foreach (DocumentAssociation da in DocumentsAssociations)
			{
				if (da.Document == Document)
					da.Page.Text = Title;
			}
		}

		public static void DisposeD3DObjects()
		{
			foreach (DocumentAssociation da in DocumentsAssociations)
				da.Document.DisposeD3DObjects();
		}

		public static void RestoreD3DObjects()
		{
			foreach (DocumentAssociation da in DocumentsAssociations)
				da.Document.RestoreD3DObjects();
		}

		/// <summary>
		/// The document of the selected tab becomes the active part.
		/// </summary>
		internal static void OnSelectedDocumentChanged(object sender, EventArgs e)
		{
			Document Active = ActiveDocument;
			if (Active != null)
				Active.Active = true;
		}
	}
}
