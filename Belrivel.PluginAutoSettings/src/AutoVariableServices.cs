/*
 * Settings variables that a plugin can offer for editing. Each can write itself to a Hashtable and
 * read itself back, build a Windows Forms control on demand, copy the control's value back with
 * Validate, and produce a name=value line. AutoVariables turns the stored variabletype string into
 * a new simple text or checkbox variable. A caller gets Control, lets the user edit it, then calls
 * Validate or DisposeControl(true) to keep the edited value before the control goes away.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Win32Calls;
using GenericDevicesTools;
using Belrivel;
using Belrivel.Controls;

namespace Belrivel.PluginAutoSettings
{
    namespace AutoVariable
	{
		public class AutoVariables
		{
			public static string TypeSimpleText = "simpletext";
			public static string TypeCheckbox = "checkbox";
			/// <summary>
			/// Returns null for any type string other than the two known ones; the match is exact
			/// and case sensitive.
			/// </summary>
			public static AutoVariable CreateFromType(string type)
			{
				AutoVariable av = null;
				if (type == TypeSimpleText)
				{
					av = new AutoVarialeSimpleText();
				}
				else if (type == TypeCheckbox)
				{
					av = new AutoVarialeCheckbox();
				}
				return av;
			}

			/// <summary>
			/// Returns null when the hash has no variabletype entry. With bAutoDeserialize false,
			/// the variable keeps its default values and the caller must call Serialize itself.
			/// </summary>
			public static AutoVariable CreateFromHash(Hashtable h, bool bAutoDeserialize)
			{
				AutoVariable av = null;
				if (h.Contains("variabletype"))
				{
					av = AutoVariables.CreateFromType(h["variabletype"] as string);
					if (bAutoDeserialize)
					{
						av.Serialize(h, false);
					}
				}
				return av;
			}
		}
		public abstract class AutoVariable
		{
			string _Name;
			string _Identifier;
			bool _Active;
			string _VariableType;
			Control _Control;

			public AutoVariable(string Name, string VariableType)
			{
				_Identifier = "";
				_Name = Name;
				_VariableType = VariableType;
				_Active = true;
				_Control = null;
			}

			public bool Active
			{
				get { return _Active; }
				set { _Active = value; }
			}

			public string Name
			{
				get { return _Name; }
				set { _Name = value; }
			}

			public string Identifier
			{
				get { return _Identifier; }
				set { _Identifier = value; }
			}

			public string VariableType
			{
				get { return _VariableType; }
			}

			/// <summary>
			/// Creates the control on first access and keeps it. The Disposed handler clears it, so
			/// the next access builds a fresh control from the stored value.
			/// </summary>
			public Control Control
			{
				get 
				{
					if (_Control == null)
					{
						_Control = CreateControl();
						_Control.Disposed += new EventHandler(_Control_Disposed);
					}
					return _Control; }
			}

			void _Control_Disposed(object sender, EventArgs e)
			{
				if (sender == _Control)
				{
					_Control = null;
				}
			}
			/// <summary>
			/// Drops the reference to the control but does not dispose it; each subclass disposes
			/// the instance it keeps. Passing true copies the edited value into the variable first;
			/// with false, edits still in the control are lost.
			/// </summary>
			public virtual void DisposeControl(bool bValidatefirst)
			{
				if (bValidatefirst)
				{
					this.Validate();
				}
				_Control = null;
			}

			protected abstract Control CreateControl();
			/// <summary>
			/// Reading restores only name, identifier and active; the variable type is set by the
			/// constructor that CreateFromType chose. A key missing from the hash leaves the
			/// current value unchanged.
			/// </summary>
			public virtual void Serialize(Hashtable hash, bool bWrite)
			{
				if (bWrite)
				{
					hash["typeof"] = "autovariable";
					hash["name"] = _Name;
					hash["identifier"] = _Identifier;
					hash["active"] = _Active;
					hash["variabletype"] = _VariableType;

				}
				else
				{
					if (hash.Contains("name"))
					{
						_Name = (string)hash["name"];
					}
					if (hash.Contains("identifier"))
					{
						_Identifier = (string)hash["identifier"];
					}
					if (hash.Contains("active"))
					{
						_Active = (bool)hash["active"];
					}
				}
			}


			public abstract string ToSettingsString();
			public abstract void Validate();

			public virtual bool CheckValid(ref string ErrorString)
			{
				ErrorString = "";
				return true;
			}
		}

		public class AutoVarialeSimpleText : AutoVariable
		{
			string _Text;
			/// <summary>
			/// The same control instance that the base Control property keeps, held as a typed
			/// field so Validate can read its text.
			/// </summary>
			Belrivel.Controls.TextBox _Control;
			public AutoVarialeSimpleText() : base("", AutoVariables.TypeSimpleText)
			{
				_Text = "";
				_Control = null;
			}

			public string Text
			{
				get { return _Text; }
				set { _Text = value; }
			}

			public override void Serialize(Hashtable hash, bool bWrite)
			{
				base.Serialize(hash, bWrite);
				if (bWrite)
				{
					hash["text"] = _Text;
				}
				else
				{
					if (hash.Contains("text"))
					{
						_Text = (string)hash["text"];
					}
				}
			}

			protected override Control CreateControl()
			{
				_Control = new Belrivel.Controls.TextBox();
				_Control.SetText(_Text);
				return _Control;
			}

			public override void Validate()
			{
				if (_Control != null)
				{
					_Text = _Control.GetText();
				}
			}

			public override void DisposeControl(bool bValidatefirst)
			{
				base.DisposeControl(bValidatefirst);
				if (_Control != null)
				{
					_Control.Dispose();
					_Control = null;
				}	
			}

			public override string ToString()
			{
				Validate();
				return _Text;
			}

            
			/// <summary>
			/// Uses Identifier when it is set, otherwise Name. For example, Name port, an empty
			/// Identifier and text 8080 give port=8080.
			/// </summary>
			public override string ToSettingsString()
            {
                string s = "";
				if (Identifier != "")
                {
					s = Identifier + "=" + this.ToString();
                }
                else
                {
					s = this.Name + "=" + this.ToString();
                }
                return s;
            }
		}

		public class AutoVarialeCheckbox : AutoVariable
		{
			bool _Checked;
			CheckBox _Control;
			public AutoVarialeCheckbox() : base("", AutoVariables.TypeCheckbox)
			{
				_Checked = false;
				_Control = null;
			}

			public bool Checked
			{
				get { return _Checked; }
				set { _Checked = value; }
			}

			public override void Serialize(Hashtable hash, bool bWrite)
			{
				base.Serialize(hash, bWrite);
				if (bWrite)
				{
					hash["checked"] = _Checked;
				}
				else
				{
					if (hash.Contains("checked"))
					{
						_Checked = (bool)hash["checked"];
					}
				}
			}

			protected override Control CreateControl()
			{
				_Control = new CheckBox();
				_Control.Checked = _Checked;
				return _Control;
			}

			public override void Validate()
			{

				if (_Control != null)
				{
					_Checked = _Control.Checked;
				}
			}

			public override void DisposeControl(bool bValidatefirst)
			{
				base.DisposeControl(bValidatefirst);
				if (_Control != null)
				{
					_Control.Dispose();
					_Control = null;
				}
			}

			/// <summary>
			/// Gives true or false, while ToSettingsString writes 1 or 0.
			/// </summary>
			public override string ToString()
			{
				Validate();
				return _Checked.ToString().ToLower();
			}


			/// <summary>
			/// Reads _Checked without calling Validate, so a change still in an open control only
			/// shows after Validate has run. For example, identifier motor.on with the box checked
			/// gives motor.on=1.
			/// </summary>
			public override string ToSettingsString()
			{
				string s = "";
				if (Identifier != "")
				{
					s = Identifier + "=" + (_Checked ? "1" : "0");
				}
				else
				{
					s = this.Name + "=" + (_Checked ? "1" : "0");
				}
				return s;
			}
		}
	}
}
