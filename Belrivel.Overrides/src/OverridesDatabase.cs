/*
 * Holds the EntityOwner groups of the overrides store and routes lookups, bulk actions and
 * persistence through them. AddRecordGUID files each record under the owner whose name equals the
 * record's EntityName, and creates that owner when none exists. Queries walk owners, then their
 * records, then each record's variables, and return the first match. Validate, DisposeControls and
 * SetVariablesUsed make the same three-level walk and apply one action to every variable.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Belrivel;
using Belrivel.Overrides;
using Belrivel.PluginAutoSettings;
namespace Belrivel.Overrides
{
	public class OverridesDatabase
	{
		/// <summary>
		/// Only EntityOwner objects are stored; every loop casts each entry to that type.
		/// </summary>
		private ArrayList _Entities;
		public OverridesDatabase()
		{
			_Entities = new ArrayList();
		}

		/// <summary>
		/// Always returns true. Because QueryEntity stops at the first owner with the name, all
		/// records for one name go to that owner.
		/// </summary>
		public bool AddRecordGUID(RecordGUIDItem item)
		{
			EntityOwner owner = QueryEntity(item.EntityName);
			if (owner != null) {
				owner.AddRecordGUID(item);
			} else {
				owner = new EntityOwner(item.EntityName);
				_Entities.Add(owner);
				owner.AddRecordGUID(item);
			}
			return true;
		}
		/// <summary>
		/// No name check is made: an owner whose FullName is already present becomes a second owner
		/// that QueryEntity and AddRecordGUID never reach, though QueryRecordGUID still searches
		/// it.
		/// </summary>
		public bool AddEntity(EntityOwner pEntity)
		{
			_Entities.Add(pEntity);
			return true;
		}
		public RecordGUIDItem QueryRecordGUID(string ParentEntityFullName, string Guid)
		{
			int i;
			RecordGUIDItem iquery = null;
			i = 0;
			if (0 < _Entities.Count) {
				do {
					EntityOwner item = (EntityOwner)_Entities[i];
					// iquery is overwritten at each owner with the name, so an owner that lacks
					// the Guid yields null and the loop moves on to any later owner with the same
					// name.
					if (item.FullName == ParentEntityFullName) {
						iquery = item.QueryRecordGUID(Guid);
					}
					if (iquery != null) {
						break;
					}
					i++;
				}
				while (i < _Entities.Count);
			}
			return iquery;
		}
		public EntityOwner QueryEntity(string EntityFullName)
		{
			int i;
			i = 0;
			EntityOwner iquery = null;
			if (i < _Entities.Count) {
				do {
					EntityOwner item = (EntityOwner)_Entities[i];
					if (item.FullName == EntityFullName) {
						iquery = item;
						break;
					}
					i++;
				}
				while (i < _Entities.Count);
			}
			return iquery;
		}
		/// <summary>
		/// Each owner's records are cleared before the list is emptied, so owners still held by
		/// callers are left empty too.
		/// </summary>
		public void Clear()
		{
			int i;
			i = 0;
			if (0 < _Entities.Count) {
				do {
					((EntityOwner)_Entities[i]).Clear();
					i++;
				}
				while (i < _Entities.Count);
			}
			_Entities.Clear();
		}
		public ArrayList Entities
		{
			get
			{
				return _Entities;
			}
		}
		/// <summary>
		/// Nested loops over owners, records and variables; a match sets iquery, and the checks
		/// after the inner loops carry the break outward so it returns at once, else null.
		/// </summary>
		public RecordVariable QueryVariable(RecordVariable variable)
		{
			int i;
			int j;
			int k;
			RecordVariable iquery = null;
			k = 0;
			if (0 < _Entities.Count) {
				do {
					ArrayList recordsguids = ((EntityOwner)_Entities[k]).RecordsGUIDS;
					j = 0;
					if (0 < recordsguids.Count) {
						do {
							ArrayList variables = ((RecordGUIDItem)recordsguids[j]).Variables;
							i = 0;
							if (0 < variables.Count) {
								do {
									RecordVariable item = (RecordVariable)variables[i];
									// A variable matches only when parent GUID, entity name,
									// variable name and variable type are all equal (an entry with
									// no auto variable has neither); the search stops at the first
									// match across all owners.
									if ((item.ParentGuidItem.Guid == variable.ParentGuidItem.Guid) && (item.EntityFullName == variable.EntityFullName) && (item.VariableAsAutoVariable != null) && (item.VariableAsAutoVariable.Name == variable.VariableAsAutoVariable.Name) && (item.VariableAsAutoVariable.VariableType == variable.VariableAsAutoVariable.VariableType)) {
										iquery = item;
										break;
									}
									i++;
								}
								while (i < variables.Count);
							}
							if (iquery != null) {
								break;
							}
							j++;
						}
						while (j < recordsguids.Count);
					}
					if (iquery != null) {
						break;
					}
					k++;
				}
				while (k < _Entities.Count);
			}
			return iquery;
		}
		public void Serialize(Hashtable hash, bool bWrite)
		{
			int i;
			int j;
			EntityOwner entityOwner;
			Hashtable subentityHash;
			string key;
			int count;
			if (bWrite) {
				count = _Entities.Count;
				i = 0;
				if (0 < _Entities.Count) {
					do {
						// Owner index 5 is stored as "entity05", and EntityOwner writes its own
						// records inside that sub-table.
						key = "entity" + i.ToString("D2");
						EntityOwner owner = (EntityOwner)_Entities[i];
						subentityHash = new Hashtable();
						owner.Serialize(subentityHash, true);
						hash[key] = subentityHash;
						i++;
					}
					while (i < _Entities.Count);
				}
				hash["entities"] = count;
				hash["typeof"] = "overridesdatabase";
			} else {
				// Reading appends owners to those already present and skips missing or null
				// sub-tables; each new owner is added before its contents are read.
				count = 0;
				if (hash.Contains("entities")) {
					count = (int)hash["entities"];
				}
				j = 0;
				if (0 < count) {
					do {
						key = "entity" + j.ToString("D2");
						if (hash.Contains(key)) {
							subentityHash = (Hashtable)hash[key];
							if (subentityHash != null) {
								entityOwner = new EntityOwner();
								_Entities.Add(entityOwner);
								entityOwner.Serialize(subentityHash, false);
							}
						}
						j++;
					}
					while (j < count);
				}
			}
		}
		/// <summary>
		/// Calls Validate on every variable of every record of every owner; empty lists at any
		/// level are skipped.
		/// </summary>
		public void Validate()
		{
			int i;
			int j;
			int k;
			k = 0;
			if (0 < _Entities.Count) {
				do {
					ArrayList recordsguids = ((EntityOwner)_Entities[k]).RecordsGUIDS;
					j = 0;
					if (0 < recordsguids.Count) {
						do {
							ArrayList variables = ((RecordGUIDItem)recordsguids[j]).Variables;
							i = 0;
							if (0 < variables.Count) {
								do {
									((RecordVariable)variables[i]).Validate();
									i++;
								}
								while (i < variables.Count);
							}
							j++;
						}
						while (j < recordsguids.Count);
					}
					k++;
				}
				while (k < _Entities.Count);
			}
		}
		/// <summary>
		/// Makes the same walk as Validate and asks each variable to dispose its controls; the
		/// owners and records themselves stay in the lists.
		/// </summary>
		public void DisposeControls()
		{
			int i;
			int j;
			int k;
			k = 0;
			if (0 < _Entities.Count) {
				do {
					ArrayList recordsguids = ((EntityOwner)_Entities[k]).RecordsGUIDS;
					j = 0;
					if (0 < recordsguids.Count) {
						do {
							ArrayList variables = ((RecordGUIDItem)recordsguids[j]).Variables;
							i = 0;
							if (0 < variables.Count) {
								do {
									((RecordVariable)variables[i]).DisposeControls();
									i++;
								}
								while (i < variables.Count);
							}
							j++;
						}
						while (j < recordsguids.Count);
					}
					k++;
				}
				while (k < _Entities.Count);
			}
		}
		/// <summary>
		/// Sets Used to bUsed on every variable under every owner, so all of them then carry the
		/// same flag.
		/// </summary>
		public void SetVariablesUsed(bool bUsed)
		{
			int i;
			int j;
			int k;
			k = 0;
			if (0 < _Entities.Count) {
				do {
					ArrayList recordsguids = ((EntityOwner)_Entities[k]).RecordsGUIDS;
					j = 0;
					if (0 < recordsguids.Count) {
						do {
							ArrayList variables = ((RecordGUIDItem)recordsguids[j]).Variables;
							i = 0;
							if (0 < variables.Count) {
								do {
									((RecordVariable)variables[i]).Used = bUsed;
									i++;
								}
								while (i < variables.Count);
							}
							j++;
						}
						while (j < recordsguids.Count);
					}
					k++;
				}
				while (k < _Entities.Count);
			}
		}
	}
}
