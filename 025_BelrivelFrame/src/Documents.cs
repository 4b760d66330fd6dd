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
		public string Name;
		public string FileName;

		public Document(string Name, string FileFullPath) : base(Name)
		{
			this.Name = Name;
			this.FileName = FileFullPath;
		}

		/// <summary>
		/// The control that shows the document.
		/// </summary>
		public abstract Control DoOpen();
		public abstract void DoClose();
		public abstract void DoSave();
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
