/*
 * Keeps one named entity's RecordGUIDItem objects, finds one by its Guid string, and converts the
 * group to and from nested Hashtables. Writing stores the name, one sub-table per item under an
 * indexed key, and the item count; reading walks those keys back and appends the rebuilt items.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Belrivel;
using Belrivel.Overrides;
using Belrivel.PluginAutoSettings;
namespace Belrivel.Overrides
{
	public class EntityOwner: IDisposable
	{
		private string _EntityFullName;
		/// <summary>
		/// Only RecordGUIDItem objects are added here; the lookups and Serialize cast every entry
		/// to that type.
		/// </summary>
		private ArrayList _RecordGUIDS;
		public EntityOwner()
		{
			_EntityFullName = "";
			_RecordGUIDS = new ArrayList();
		}
		public EntityOwner(string FullName)
		{
			_EntityFullName = FullName;
			_RecordGUIDS = new ArrayList();
		}
		public void Clear()
		{
			_RecordGUIDS.Clear();
		}
		/// <summary>
		/// Returns the live list, not a copy, so changes made through it affect this owner.
		/// </summary>
		public ArrayList RecordsGUIDS
		{
			get
			{
				return _RecordGUIDS;
			}
		}
		public string FullName
		{
			get
			{
				return _EntityFullName;
			}
			set
			{
				_EntityFullName = value;
			}
		}
		public void AddRecordGUID(RecordGUIDItem item)
		{
			_RecordGUIDS.Add(item);
		}
		/// <summary>
		/// Linear scan by exact string equality; the first match wins, and null comes back when
		/// nothing matches or the list is empty.
		/// </summary>
		public RecordGUIDItem QueryRecordGUID(string Guid)
		{
			int i;
			i = 0;
			RecordGUIDItem iquery = null;
			if (i < _RecordGUIDS.Count) {
				do {
					RecordGUIDItem item = (RecordGUIDItem)_RecordGUIDS[i];
					if (item.Guid == Guid) {
						iquery = item;
						break;
					}
					i++;
				}
				while (i < _RecordGUIDS.Count);
			}
			return iquery;
		}
		public void Serialize(Hashtable hash, bool bWrite)
		{
			int i;
			int j;
			string sKey;
			Hashtable recordHash;
			string key;
			RecordGUIDItem recordGuidItem;
			int count;
			if (bWrite) {
				hash["fullname"] = _EntityFullName;
				count = _RecordGUIDS.Count;
				i = 0;
				if (0 < _RecordGUIDS.Count) {
					do {
						// D2 pads to at least two digits: index 3 gives "recordguid03", and index
						// 123 gives "recordguid123".
						key = "recordguid" + i.ToString("D2");
						RecordGUIDItem item = (RecordGUIDItem)_RecordGUIDS[i];
						recordHash = new Hashtable();
						item.Serialize(recordHash, true);
						hash[key] = recordHash;
						i++;
					}
					while (i < _RecordGUIDS.Count);
				}
				hash["recordsguids"] = count;
				hash["typeof"] = "overridesdatabase_entity";
			} else {
				if (hash.Contains("fullname")) {
					_EntityFullName = (string)hash["fullname"];
				}
				// Reading appends to the current list without clearing it; with no count key,
				// count stays 0 and nothing is loaded.
				count = 0;
				if (hash.Contains("recordsguids")) {
					count = (int)hash["recordsguids"];
				}
				j = 0;
				if (0 < count) {
					do {
						sKey = "recordguid" + j.ToString("D2");
						// A missing or null sub-table is skipped, so fewer items than the stored
						// count may load.
						if (hash.Contains(sKey)) {
							recordHash = (Hashtable)hash[sKey];
							if (recordHash != null) {
								recordGuidItem = new RecordGUIDItem();
								_RecordGUIDS.Add(recordGuidItem);
								recordGuidItem.Serialize(recordHash, false);
							}
						}
						j++;
					}
					while (j < count);
				}
			}
		}
		/// <summary>
		/// True as soon as any record reports a used variable; false for an empty list.
		/// </summary>
		public bool ExistsUsedVariable()
		{
			int i;
			bool result = false;
			i = 0;
			if (0 < _RecordGUIDS.Count) {
				do {
					if (((RecordGUIDItem)_RecordGUIDS[i]).ExistsUsedVariable()) {
						result = true;
						break;
					}
					i++;
				}
				while (i < _RecordGUIDS.Count);
			}
			return result;
		}
		#region IDisposable Members

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
