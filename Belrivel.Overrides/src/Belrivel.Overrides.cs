/*
 * Keeps per-entity variable overrides grouped by record GUID, and saves and loads them through
 * nested Hashtables. A RecordGUIDItem owns an ArrayList of RecordVariable entries. Each entry
 * wraps a PHXSafePropertiesVariableOverride and an auto variable built from that override's hash.
 * The Active flag of a RecordVariable is kept in step across the auto variable, an optional editor
 * control and an optional enable checkbox. Loading runs from RecordGUIDItem.Serialize, which sets
 * each entry's parent before reading it, because the entry takes its GUID from that parent.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Drawing;
using Microsoft.Win32;

using Belrivel.PluginAutoSettings.AutoVariable;

namespace Belrivel.Overrides
{
    // OverridesDatabase entity override db
	public class PHXSafePropertiesVariableOverride
	{
		/// <summary>
		/// Entity name and GUID have no setters, so they stay as given to the constructor; only the
		/// mount name can change later.
		/// </summary>
		public string EntityName
		{
			get { return this._EntityName; }
		}

		public string RecordGUID
		{
			get { return this._RecordGUID; }
		}

		public string RecordMountName
		{
			get { return this._RecordMountName; }
			set { this._RecordMountName = value; }
		}

		public Hashtable VariableHash
		{
			get { return this._VariableHash; }
		}

		/// <summary>
		/// Without a mount name argument, the mount name starts as an empty string rather than
		/// null.
		/// </summary>
		public PHXSafePropertiesVariableOverride(string EntityName, string RecordGUID, Hashtable VariableHash)
		{
			this._RecordMountName = "";
			this._EntityName = EntityName;
			this._RecordGUID = RecordGUID;
			this._VariableHash = VariableHash;
		}
		
		public PHXSafePropertiesVariableOverride(string EntityName, string RecordGUID, string RecordMountName, Hashtable VariableHash)
		{
			this._RecordMountName = RecordMountName;
			this._EntityName = EntityName;
			this._RecordGUID = RecordGUID;
			this._VariableHash = VariableHash;
		}


		private string _EntityName;
		private string _RecordGUID;
		private string _RecordMountName;
		/// <summary>
		/// The hash is kept by reference, so changes made through VariableHash are seen by every
		/// holder of the same Hashtable.
		/// </summary>
		private Hashtable _VariableHash;

	}




    /// <summary>
    /// Binds one override to its auto variable and UI widgets, and serializes it as an
    /// "overridesdatabase_variable" hash.
    /// </summary>
    public class RecordVariable : IDisposable
	{
		/// <summary>
		/// Leaves the override and auto variable null; the read branch of Serialize fills them, and
		/// EntityFullName throws until then.
		/// </summary>
		public RecordVariable()
		{
			this._Variable = null;
			this._AutoVariable = null;
			this._ParentGUIDItem = null;
			this._Active = false;
			this._Used = false;
		}
		public RecordVariable(PHXSafePropertiesVariableOverride Variable)
		{
			this._Variable = Variable;
			this._AutoVariable = Belrivel.PluginAutoSettings.AutoVariable.AutoVariables.CreateFromHash(Variable.VariableHash, true);
			this._ParentGUIDItem = null;
			this._Active = false;
			this._Used = false;
		}


		/// <summary>
		/// Only unhooks the checkbox handler and drops references; neither the checkbox nor the
		/// editor control is disposed here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._EnableVariableCheckBox != null)
				{
					this._EnableVariableCheckBox.CheckedChanged -= new EventHandler(this.OnEnableVariableChangedHandler);
				}
				this._EnableVariableCheckBox = null;

				this._AutoVariable = null;
				this._Variable = null;
			}
		}


        public PHXSafePropertiesVariableOverride VariableAsSafeProperties
		{
			get { return this._Variable; }
		}

		public Belrivel.PluginAutoSettings.AutoVariable.AutoVariable VariableAsAutoVariable
		{
			get { return this._AutoVariable; }
		}

		/// <summary>
		/// A newly assigned control immediately takes Enabled from the current Active state, so it
		/// matches even if Active was set earlier.
		/// </summary>
		public Control VariableControl
		{
			get { return this._VariableControl; }
			set {
				this._VariableControl = value;
				if (value != null)
				{
					value.Enabled = this._Active;
				}
			}
		}
        /// <summary>
        /// Reads through _Variable, so it throws NullReferenceException on an unloaded or disposed
        /// record.
        /// </summary>
        public string EntityFullName
		{
			get { return this._Variable.EntityName; }
		}

		public CheckBox EnableVariableCheckBox
		{
			get { return this._EnableVariableCheckBox; }
			// The handler is removed from the old checkbox first, so at most one checkbox drives
			// this record. The new box is then checked to match Active.
			set
			{
				if (this._EnableVariableCheckBox != null)
				{
					this._EnableVariableCheckBox.CheckedChanged -= new EventHandler(this.OnEnableVariableChangedHandler);
				}
				this._EnableVariableCheckBox = value;
				if (value != null)
				{
					this._EnableVariableCheckBox.CheckedChanged += new EventHandler(this.OnEnableVariableChangedHandler);
					this._EnableVariableCheckBox.Checked = this._Active;
				}
			}
		}
        public bool Active
		{
			get { return this._Active; }

			// Sets the auto variable, field, control and checkbox in that order. Setting Checked
			// raises CheckedChanged only when the value changes. That event re-enters this setter
			// with the same value, and the second pass changes nothing, so the recursion ends
			// after one round.
			set
			{       
				if (this._AutoVariable != null)
				{
                    this._AutoVariable.Active = value;
				}

				this._Active = value;

                if (this._VariableControl != null)
                {
				    this._VariableControl.Enabled = value;
				}

                if (this._EnableVariableCheckBox != null)
                {
				    this._EnableVariableCheckBox.Checked = this._Active;
                }
			}
		}
		
        /// <summary>
        /// In this file the flag is only read by RecordGUIDItem.ExistsUsedVariable; nothing here
        /// sets it.
        /// </summary>
        public bool Used
		{
			get { return this._Used; }
			set { this._Used = value; }
		}
		public RecordGUIDItem ParentGuidItem
		{
			get { return this._ParentGUIDItem; }
			set { this._ParentGUIDItem = value; }
		}


		/// <summary>
		/// When writing, a present auto variable is validated and written to a fresh hash, so edits
		/// made in the UI are saved. Without one, the original override hash is stored as it is.
		/// </summary>
		public void Serialize(Hashtable hash, bool bWrite)
		{
			if (bWrite)
			{
				if (this._AutoVariable != null)
				{
					this._AutoVariable.Validate();
					Hashtable hashtable = new Hashtable();
					this._AutoVariable.Serialize(hashtable, true);
					hash["variable_hash"] = hashtable;
				}
				else
				{
					hash["variable_hash"] = this._Variable.VariableHash;
				}
				hash["variable_entityparent"] = this._Variable.EntityName;
				hash["typeof"] = "overridesdatabase_variable";
			}
			else
			{
				// Needs ParentGuidItem set beforehand, since the record GUID comes from the
				// parent, not from the hash.
				this._Variable = new PHXSafePropertiesVariableOverride((string)hash["variable_entityparent"], this._ParentGUIDItem.Guid, (Hashtable)hash["variable_hash"]);
				this._AutoVariable = Belrivel.PluginAutoSettings.AutoVariable.AutoVariables.CreateFromHash(this._Variable.VariableHash, true);
				// Going through the Active property keeps the checkbox and editor control in step
				// with the loaded state, and writes it back to the auto variable. A hash with no
				// type gives no auto variable, and the record loads inactive.
				this.Active = this._AutoVariable != null && this._AutoVariable.Active;
			}
		}



		public void Validate()
		{
			if (this._AutoVariable != null)
			{
				this._AutoVariable.Validate();
			}
		}

		/// <summary>
		/// Unlike Dispose, this keeps the record and its auto variable usable and only tears down
		/// the UI side. _VariableControl is left assigned.
		/// </summary>
		public void DisposeControls()
		{
			if (this._EnableVariableCheckBox != null)
			{
				this._EnableVariableCheckBox.CheckedChanged -= new EventHandler(this.OnEnableVariableChangedHandler);
			}
			this._EnableVariableCheckBox = null;

			if (this._AutoVariable != null)
			{
				this._AutoVariable.DisposeControl(false);
			}
		}


		/// <summary>
		/// The handler reads the box's Checked state and passes it to Active.
		/// </summary>
		private void OnEnableVariableChangedHandler(object sender, EventArgs args)
		{
			if (this._EnableVariableCheckBox.Checked)
			{
				this.Active = true;
			}
			else
			{
				this.Active = false;
			}
		}
		
		
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private PHXSafePropertiesVariableOverride _Variable;
		private Belrivel.PluginAutoSettings.AutoVariable.AutoVariable _AutoVariable;
		private Control _VariableControl;
		private CheckBox _EnableVariableCheckBox;
		private RecordGUIDItem _ParentGUIDItem;
		private bool _Active;
		private bool _Used;
	}



    // OverridesDatabase record overrides db
	public class RecordGUIDItem : IDisposable
	{
		public RecordGUIDItem()
		{
			this._MountName = "";
			this._EntityFullName = "";
			this._Image = null;
			this._GUID = "";
			this._VariablesOverrides = new ArrayList();
		}
		
		public RecordGUIDItem(string GUID, string EntityFullName, Image Image)
		{
			this._MountName = "";
			this._EntityFullName = EntityFullName;
			this._Image = Image;
			this._GUID = GUID;
			this._VariablesOverrides = new ArrayList();
		}

		public string Guid
		{
			get
			{
				return this._GUID;
			}

			set
			{
				this._GUID = value;
			}
		}

		public string EntityName
		{
			get { return this._EntityFullName;  }
		}
		public string MountName
		{
			get { return this._MountName; }
			set { this._MountName = value; }
		}
		public Image Image
		{
			get { return this._Image; }
			set { this._Image = value; }
		}
		public ArrayList Variables
		{
			get { return this._VariablesOverrides; }
		}

		/// <summary>
		/// Setting the parent makes the entry's GUID available when it is read back.
		/// </summary>
		public void AddVariable(RecordVariable variable)
		{
			variable.ParentGuidItem = this;
			this._VariablesOverrides.Add(variable);
		}

		/// <summary>
		/// Builds a RecordVariable from the override, so its auto variable is created at once from
		/// the override's hash.
		/// </summary>
		public void AddVariable(PHXSafePropertiesVariableOverride variable)
		{
			RecordVariable recordVariable = new RecordVariable(variable);
			recordVariable.ParentGuidItem = this;
			this._VariablesOverrides.Add(recordVariable);
		}


		/// <summary>
		/// Each entry goes under "guid" plus its index padded to two digits. Index 3 gives
		/// "guid03", and index 100 gives "guid100" because D2 only sets a minimum width.
		/// "variables" records how many entries were written.
		/// </summary>
		public void Serialize(Hashtable hash, bool bWrite)
		{
			if (bWrite)
			{
				hash["guid"] = this._GUID;
				hash["entityfullname"] = this._EntityFullName;

				int count = this._VariablesOverrides.Count;

				int i = 0;
				if (0 < this._VariablesOverrides.Count)
				{
					do
					{
						string key = "guid" + i.ToString("D2");
						RecordVariable variableOverride = (RecordVariable)this._VariablesOverrides[i];
						Hashtable hashtable = new Hashtable();
						variableOverride.Serialize(hashtable, true);
						hash[key] = hashtable;

						i++;

					} while (i < this._VariablesOverrides.Count);
				}

				hash["variables"] = count;
				hash["typeof"] = "overridesdatabase_recordguid";
			}
			else
			{
				// Missing keys keep their current values. Loaded entries are appended to the
				// existing list, which is not cleared first.
				if (hash.Contains("entityfullname"))
				{
					this._EntityFullName = (string)hash["entityfullname"];
				}
				if (hash.Contains("guid"))
				{
					this._GUID = (string)hash["guid"];
				}

                int count = 0;
				if (hash.Contains("variables"))
				{
                    // The count was stored as a boxed int on write, so the direct cast matches.
                    count = (int)hash["variables"];
				}

				int i = 0;
				if (0 < count)
				{
					do
					{
						string key = "guid" + i.ToString("D2");
						// Absent or null slots are skipped, so a gap in the indices loses no later
						// entries as long as "variables" covers them.
						if (hash.Contains(key))
						{
                            Hashtable variableHash = (Hashtable)hash[key];
							if (variableHash != null)
							{
                                // The parent is attached before the entry is read, because reading
                                // builds the override from the parent's Guid. That Guid was
                                // already read from this same hash above, if it was present.
                                RecordVariable recordVariable = new RecordVariable();
								recordVariable.ParentGuidItem = this;
								this._VariablesOverrides.Add(recordVariable);
								recordVariable.Serialize(variableHash, false);
							}
						}

						i++;

					} while (i < count);
				}
			}
		}

		/// <summary>
		/// Stops at the first used entry; an empty list gives false.
		/// </summary>
		public bool ExistsUsedVariable()
		{
			bool result = false;
			int num = 0;
			while (num < this._VariablesOverrides.Count)
			{
				if (((RecordVariable)this._VariablesOverrides[num]).Used)
				{
					result = true;
					break;
				}
				num++;
			}
			return result;
		}

		/// <summary>
		/// Returns null when nothing matches, including for an empty list.
		/// </summary>
		public RecordVariable QueryVariable(string Name)
		{
            RecordVariable result = null;

            int num = 0;
			while (num < this._VariablesOverrides.Count)
			{
				RecordVariable variableOverride = (RecordVariable)this._VariablesOverrides[num];
				// An entry with no auto variable has no name to match. The first match by name
				// wins.
				if (variableOverride.VariableAsAutoVariable != null && variableOverride.VariableAsAutoVariable.Name == Name)
				{
					result = variableOverride;
					break;
				}
				num++;
			}

			return result;
		}

		/// <summary>
		/// Nothing is released here; the contained RecordVariable entries are not disposed by this
		/// class.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}


		public void Dispose()
		{
            this.Dispose(true);
			GC.SuppressFinalize(this);
		}

        private string _GUID;
        private string _EntityFullName;
        private string _MountName;
		private Image _Image;
		private ArrayList _VariablesOverrides;
		
	}

}
