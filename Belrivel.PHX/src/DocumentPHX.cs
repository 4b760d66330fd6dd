using System;
using System.Collections;
using System.Windows.Forms;

using Belrivel.IHM;

namespace Belrivel.PHX.IHM
{
	/// <summary>
	/// A document of the modeler: one PHX, saved in the studio's file form under the key "phx".
	/// </summary>
	public class DocumentPHX : Document
	{
		public static string DocumentType = "PHXDocument";

		BelrivelPHX.PHX Phx = new BelrivelPHX.PHX();

		public DocumentPHX(string Name, string FileFullPath) : base(Name, FileFullPath)
		{
		}

		public BelrivelPHX.PHX GetPhx()
		{
			return Phx;
		}

		/// <summary>
		/// The 3D view is the renderer's, which is not in this code: an empty panel stands in for it.
		/// </summary>
		public override Control DoOpen()
		{
			return new Panel();
		}

		public override void DoClose()
		{
		}

		public override void DoSave()
		{
			Hashtable Hash = new Hashtable();
			Hash["phx"] = Phx.Save();
			Belrivel.XML.XML.SaveInFile(Hash, FileName, DocumentType);
		}

		/// <summary>
		/// Writes the new document, so that its file exists from its creation.
		/// </summary>
		public override void DoSaveForCreation()
		{
			DoSave();
		}

		public override bool DoAcceptClose()
		{
			return true;
		}

		public override void DoDispose()
		{
		}
	}
}
