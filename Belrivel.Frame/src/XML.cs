/*
 * Saves a Hashtable as a tree of "item" elements under a "document" root tagged with a type, and
 * reads it back. Each item records its value's runtime type name. Write recurses into Hashtable
 * and ArrayList values and writes everything else as invariant-culture text; Read rebuilds each
 * value from the recorded name. Keys are stored as text, so a table keyed by numbers comes back
 * keyed by strings.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace Belrivel.XML
{
	/// <summary>
	/// The serialized form of the studio's files: a Hashtable of strings, numbers, booleans, lists
	/// and nested tables, saved under a document type that reading checks.
	/// </summary>
	public static class XML
	{
		/// <summary>
		/// Top-level entries become direct children of the root, with no item for the table itself;
		/// ReadFromFile reads the root as a Hashtable to match.
		/// </summary>
		public static void SaveInFile(Hashtable Hash, string FileFullPath, string DocumentType)
		{
			XmlDocument Doc = new XmlDocument();
			XmlElement Root = Doc.CreateElement("document");
			Root.SetAttribute("type", DocumentType);
			Doc.AppendChild(Root);

			foreach (DictionaryEntry Entry in Hash)
				Root.AppendChild(Write(Doc, Entry.Key.ToString(), Entry.Value));

			Doc.Save(FileFullPath);
		}

		/// <summary>
		/// Null when the file holds another document type.
		/// </summary>
		public static Hashtable ReadFromFile(string FileFullPath, string DocumentType)
		{
			XmlDocument Doc = new XmlDocument();
			Doc.Load(FileFullPath);

			XmlElement Root = Doc.DocumentElement;
			// A wrong root or type gives null, while a missing file or malformed XML throws from
			// Load.
			if (Root.Name != "document" || Root.GetAttribute("type") != DocumentType)
				return null;

			return (Hashtable)Read(Root, typeof(Hashtable).FullName);
		}

		static XmlElement Write(XmlDocument Doc, string Key, object Value)
		{
			XmlElement Item = Doc.CreateElement("item");
			if (Key != null)
				Item.SetAttribute("key", Key);
			// A null value has no type to record, and Value.GetType() throws for it.
			Item.SetAttribute("type", Value.GetType().FullName);

			if (Value is Hashtable)
			{
				foreach (DictionaryEntry Entry in (Hashtable)Value)
					Item.AppendChild(Write(Doc, Entry.Key.ToString(), Entry.Value));
			}
			else if (Value is ArrayList)
			{
				foreach (object o in (ArrayList)Value)
					Item.AppendChild(Write(Doc, null, o));
			}
			else
				Item.InnerText = Convert.ToString(Value, CultureInfo.InvariantCulture);

			return Item;
		}

		static object Read(XmlElement Item, string TypeName)
		{
			if (TypeName == typeof(Hashtable).FullName)
			{
				Hashtable Hash = new Hashtable();
				foreach (XmlElement Child in Item.SelectNodes("item"))
					Hash[Child.GetAttribute("key")] = Read(Child, Child.GetAttribute("type"));
				return Hash;
			}

			if (TypeName == typeof(ArrayList).FullName)
			{
				ArrayList List = new ArrayList();
				foreach (XmlElement Child in Item.SelectNodes("item"))
					List.Add(Read(Child, Child.GetAttribute("type")));
				return List;
			}

			// Type.GetType with true throws when the name cannot be resolved. The recorded names
			// carry no assembly, so this finds types of the core library or of this assembly.
			return Convert.ChangeType(Item.InnerText, Type.GetType(TypeName, true), CultureInfo.InvariantCulture);
		}
	}
}
