using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Win32Calls;
using GenericDevicesTools;

namespace Belrivel.PluginAutoSettings
{
	/// <summary>
	/// Constants for category attribute of plugin class attribute to shortcut.
	/// plugins informations
	/// </summary>
	public static class STDCategoryCategories
	{
		/// <summary>
		/// plugin is a compatibility plugin for urbi robot server.
		/// </summary>
		static public string UrbiServer = "compatibility/gostai/urbi";
   }

	/// <summary>
	/// Constants for classdescription attribute of plugin class attribute to shortcut.
	/// plugins informations
	/// </summary>
	public static class STDClasses
	{
		/// <summary>
		/// plugin class is of base kind config basic. Useful to get all descriptions/versions of plugins and so on.
		/// </summary>
		static public string ClassConfigurablePlugin = "configurable-plugin";

		/// <summary>
		/// general targetclass for active entities. Must not be used by device (use classcompatibility is preferred).
		/// </summary>
		static public string ClassServiceConfigurablePluginDevice = "device";

		/// <summary>
		/// plugin class is a external plugin device. External plugins must declare themselves by adding a layout site.
		/// </summary>
		static public string ClassServiceConfigurablePluginExternalPluginDevice = "externalplugindevice";

		/// <summary>
		/// plugin class is a robot compatibility plugin. Robot compatibility plugins must declare themselves by adding a layout site.
		/// </summary>
		static public string ClassServiceConfigurablePluginRobotCompatibility = "compatibility";

		/// <summary>
		/// plugin class is a belrivel importer plugin. importer plugins must declare themselves by adding a layout site.
		/// </summary>
		static public string ClassServiceConfigurablePluginImporter = "importer";

		/// <summary>
		/// plugin class is a belrivel wizard plugin. wizard plugins must declare themselves by adding a layout site.
		/// </summary>
		static public string ClassServiceConfigurablePluginWizard = "wizard";
	}

	/// <summary>
	/// constants for overridables variables to shortcut standard variables for devices setups and robot config.
	/// Limit the need to string manipulations used in case of plugins, therefore should be even safer.
	/// </summary>
	public static class STDOverridableVariables
	{
		/// <summary>
		/// transmissionratioint
		/// </summary>
		static public string MotorReduction = "motor.reduction";
		
		/// <summary>
		/// maxrpmint
		/// </summary>
		static public string MotorMaxRotationalSpeed = "motor.maxrotationalspeed";
		
		/// <summary>
		/// encoderresolutionint
		/// </summary>
		static public string MotorODOTops = "motor.odotops";
		
		/// <summary>
		/// useencoderint
		/// </summary>
		static public string MotorODOLocation = "motor.odolocation";

		/// <summary>
		/// useencoderint
		/// </summary>
		static public string MotorODOTopsEnabled = "motor.odotopsenabled";

		/// <summary>
		/// isodosigned
		/// </summary>
		static public string MotorODOSigned = "motor.odosigned";

		/// <summary>
		/// maxtorqueint
		/// </summary>
		static public string MotorMaxTorque = "motor.maxtorque";
		
		/// <summary>
		/// usemaxtorqueint
		/// </summary>
		static public string MotorMaxTorqueLocation = "motor.maxtorquelocation";
		
		static public string MotorMaxAcceleration = "motor.maxacceleration";

		/// <summary>
		/// max speed when speedcontrolled in percent
		/// </summary>
		static public string MotorMaxSpeed = "motor.maxspeed";

		/// <summary>
		/// min position limit for motors in Ticks. If not defined, defaults to configured values inside Belrivel/Urbi
		/// </summary>
		static public string MotorIndexMin = "motor.minindex";

		/// <summary>
		/// max position limit for motors in Ticks. If not defined, defaults to configured values inside Belrivel/Urbi
		/// </summary>
		static public string MotorIndexMax = "motor.maxindex";

		/// <summary>
		/// Continuous roration for motors. If not defined, defaults to configured values inside Belrivel/Urbi (false).
		/// </summary>
		static public string MotorContinuousRotation = "motor.continuousrotation";

		/// <summary>
		/// Maintain absolute angle for motors.
		/// </summary>
		static public string MotorMaintainAbsoluteAngle = "motor.motormaintainabsoluteangle";

		/// <summary>
		/// Is detection distance customized?
		/// </summary>
		static public string DistanceUseCustomDetectionLength = "distance.usecustomdetectionlength";

		/// <summary>
		/// Max detection distance.
		/// </summary>
		static public string DistanceCustomDetectionLength = "distance.customdetectionlength";

		/// <summary>
		/// Max speed when speedcontrolled in meters per seconds.
		/// </summary>
		static public string SurfaceMotionMaxSpeed = "surfacemotion.maxspeed";

		static public string CylinderIndexMin = "cylinder.minindex";
		static public string CylinderIndexMax = "cylinder.maxindex";
		static public string CylinderMaxForce = "cylinder.maxforce";
		static public string CylinderMaxSpeed = "cylinder.maxspeed";
   }


	/// <summary>
	/// A required variable for AutoVariableServices by plugin developer. This can be of any type describe therebelow.
	/// The variables are updated directly by the applications, and aren't lost after the validation of changes.
	/// </summary>
	public abstract class RequiredVariable
	{
		/// <summary>
		/// Base for variables a plugin needs from the application; subclasses add their value and
		/// their own Serialize keys.
		/// </summary>
		string _Name;
		string _Description;
		CommonsManaged.RequieredVariableTypes _type;
		public RequiredVariable(string VariableName, CommonsManaged.RequieredVariableTypes VariableType)
		{
			_type = VariableType;
			_Name = VariableName;
			_Description = "";
		}

		/// <summary>
		/// Writes name, description and type; reading restores only name and description, because
		/// the type is fixed by the subclass chosen in CreateFromType.
		/// </summary>
		public virtual void Serialize(Hashtable hash, bool bWrite)
		{
			if (bWrite)
			{
				hash["name"] = _Name;
				hash["description"] = _Description;
				hash["type"] = (int)_type;
			}
			else
			{
				if (hash.Contains("name"))
				{
					_Name = (string) hash["name"];
				}
				if (hash.Contains("description"))
				{
					_Description = (string) hash["description"];
				}
			}
		}

		public virtual string ToSettingsString()
		{
			return "";
		}
		/// <summary>
		/// Creates a new required variable from type passed in parameter.
		/// </summary>
		/// <param name="type">Type to create</param>
		/// <returns>Null if type not supported </returns>
		public static RequiredVariable CreateFromType(CommonsManaged.RequieredVariableTypes type)
		{
			// Only RequiredTCPPort is known; any other type gives null, which CreateFromHash
			// passes on.
			RequiredVariable rv = null;
			switch (type)
			{
				case CommonsManaged.RequieredVariableTypes.TCPPort:
					rv = new RequiredTCPPort("");
					break;
			}
			return rv;
		}

		/// <summary>
		/// Create a new required variable from a serialized hash
		/// </summary>
		/// <param name="hash">hash to create from</param>
		/// <returns>null on error, a new object deserialized from hash if no error</returns>
		public static RequiredVariable CreateFromHash(Hashtable hash)
		{
			RequiredVariable rv = null;
			if (hash.Contains("type"))
			{
				// The "type" entry must be a boxed int as written by Serialize; any other boxed
				// type throws an InvalidCastException here.
				CommonsManaged.RequieredVariableTypes type = (CommonsManaged.RequieredVariableTypes)(int) hash["type"];
				rv = RequiredVariable.CreateFromType(type);
				if (rv != null)
				{
					rv.Serialize(hash, false);
				}
			}
			return rv;
		}
		/// <summary>
		/// Name of the variable.
		/// </summary>
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Description of the variable.
		/// </summary>
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}


		public CommonsManaged.RequieredVariableTypes Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public virtual string ValueToString() { return ""; }
		public virtual bool ValueFromString(string s) { return false; }
		public abstract bool EditValue();
    }

	/// <summary>
	/// Required Variable that encapulates a TCP port number
	/// </summary>
	public class RequiredTCPPort : RequiredVariable
	{
		int _Port;
		public RequiredTCPPort(string VariableName) : base(VariableName, CommonsManaged.RequieredVariableTypes.TCPPort)
		{
			_Port = 50000;
		}

		public override void Serialize(Hashtable hash, bool bWrite)
		{
			base.Serialize(hash, bWrite);
			if (bWrite)
			{
				hash["port"] = _Port;
			}
			else
			{
				if (hash.Contains("port"))
				{
					_Port = (int) hash["port"];
				}
			}
		}

		/// <summary>
		/// Appends to whatever the base returns, separated by ';', giving "$$Name=Port", for
		/// example "$$server=50000".
		/// </summary>
		public override string ToSettingsString()
		{
			string strReturn = base.ToSettingsString();
			if (strReturn != "")
			{
				strReturn += ";"; // semi colon to enumerate all multiple options serialized in the return string...
			}
			strReturn += "$$" + Name + "=" + _Port.ToString();
			return strReturn;
		}

		public override string ValueToString()
		{
			return _Port.ToString();
		}

		/// <summary>
		/// Any int is accepted, including zero, negatives and values above 65535; only text
		/// int.Parse rejects, such as empty, non-numeric or overflowing input, returns false and
		/// leaves the old port unchanged.
		/// </summary>
		public override bool ValueFromString(string s)
		{
			bool bReturn = true;
			try
			{
				_Port = int.Parse(s);
			}
			catch (Exception)
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// The dialog writes the new port into this object itself on OK, so the return value only
		/// tells whether the user confirmed.
		/// </summary>
		public override bool EditValue()
		{
			using (DialogRequiredVariableTCPPort dialog = new DialogRequiredVariableTCPPort(this))
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					return true;
				}
			}
			return false;
		}
	}

	internal class DialogRequiredVariableTCPPort : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxValue;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCANCEL;
		private RequiredTCPPort _port;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxValue = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCANCEL = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelDescription
			// 
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(13, 13);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(35, 13);
			this.labelDescription.TabIndex = 0;
			this.labelDescription.Text = "label1";
			// 
			// textBoxValue
			// 
			this.textBoxValue.Location = new System.Drawing.Point(12, 32);
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.Size = new System.Drawing.Size(245, 20);
			this.textBoxValue.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonOK.Location = new System.Drawing.Point(12, 69);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCANCEL
			// 
			this.buttonCANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCANCEL.Location = new System.Drawing.Point(182, 69);
			this.buttonCANCEL.Name = "buttonCANCEL";
			this.buttonCANCEL.Size = new System.Drawing.Size(75, 23);
			this.buttonCANCEL.TabIndex = 3;
			this.buttonCANCEL.Text = "Cancel";
			this.buttonCANCEL.UseVisualStyleBackColor = true;
			// 
			// DialogRequiredVariableTCPPort
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCANCEL;
			this.ClientSize = new System.Drawing.Size(269, 104);
			this.Controls.Add(this.buttonCANCEL);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxValue);
			this.Controls.Add(this.labelDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "DialogRequiredVariableTCPPort";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TCP Port Settings";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public DialogRequiredVariableTCPPort()
		{
			InitializeComponent();
		}

		public DialogRequiredVariableTCPPort(RequiredTCPPort port)
		{
			_port = port;
			InitializeComponent();
			labelDescription.Text = port.Description;
			textBoxValue.Text = port.ValueToString();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The dialog stays open on invalid text so the user can correct it; DialogResult is
			// set only after the value was stored.
			if (_port.ValueFromString(textBoxValue.Text))
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
            }
			else
			{
				MessageBox.Show(textBoxValue.Text + " is not a valid value for " + _port.Description, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}

	/// <summary>
	/// Abstract class for PluginDisplayable class of interface.
	///////// MANDATORY: direct parent of PluginDisplayable must have default constructor for inheritence of Belrivel.
	/// </summary>
	public abstract class AutoSettings					// base class for all automatic settings screen
	{
		private PluginAutoSettingsLoadInfo _LoadInfo;	// mandatory plugin info structure
		public delegate void VariableOverride(string VariableName, object NewValue, Type NewValueType);
		public delegate void PluginSettingsPropertyChange(object Sender, object NewValue);
		public delegate void PluginSettingsPropertyChange2(object Sender, object WhatYouWant, object NewValue);
		/// <summary>
		/// this event is triggered when a plugin has a motor variable or any other variable that shall be inherited from providing side (motors or robot compatibility).
		/// </summary>
		public event VariableOverride EventOverrideVariable;
		/// <summary>
		/// Plugins are created through this parameterless constructor, so derived settings classes
		/// must keep one.
		/// </summary>
		public AutoSettings()
		{
			_LoadInfo = null; // memory protection
		}			// need default constructor

		public PluginAutoSettingsLoadInfo LoadInfo
		{
			get 
			{
				return _LoadInfo;
			}
			set 
			{
				_LoadInfo = value;
			}
		}

		/// <summary>
		/// A trace for the debugger: Mono closes the console before it runs the last finalizers
		/// at exit, so a console write here would end every program that keeps a plug-in with an
		/// error.
		/// </summary>
		~AutoSettings()
		{
			System.Diagnostics.Debug.WriteLine("~AutoSettings()");
		}

		/// <summary>
		/// returns a serialized hash in a string for the common AutoSettings attributes.
		/// Should be appended to some custom serialized settings in order to create a settings string.
		/// </summary>
		/// <returns>string</returns>
		public virtual string GetSettingsString()
		{
			return "";
		}

		public virtual string GetConfigurationFile()
		{
			return "";
		}

		/// <summary>
		/// To override in your settings main class. Shall be called only when loading a project file that is temporary, we don't wanna access device before reaching run state.
		/// </summary>
		public abstract void OnLoad();

		/// <summary>
		/// This member must return list of available settings per plugin.
		/// Each category defines groups settings of the plugin.
		/// Some groups settings can require the same exact controls. Therefore, the settings classes can be sorted out.
		/// For example, in a High level belrivel plugins to control a motor, the XXXHighLevel plugin has motor options to config plenty of motors cut from the base class settings.
		/// The groups settings can also represent group of settings of a plugin to represent an underlying device that can be plenty of being used more complex devices such as robots.
		/// This way, the list of settings is properly displayed depending on what the will to set.
		/// </summary>
		/// <returns>null on failure, possible to returned an empty list of categories.</returns>
		public abstract ArrayList GetCategories();

		/// <summary>
		/// Instruct that the plugin has choosen one category, or not finally.
		/// </summary>
		/// <param name="Category">null if none is selected. Otherwise, the category to find for settings.</param>
		/// <returns>true when succeeded, false otherwise.</returns>
		public abstract bool ChooseCategory(AutoSettingsCategory Category, AutoSettingsCategoryStartupParameters Parameters);

		/// <summary>
		/// Must return user control that depending on which category have been choosen.
		/// </summary>
		/// <returns>null on failure, an user control containing the correct set of options depending on category choice, which must be the choosen category by the application or something else.</returns>
		public abstract UserControl GetSettingsUC();

		/// <summary>
		/// Returns the last choosen category. Default implementation returns null.
		/// </summary>
		/// <returns>the last choosen category, or null.</returns>
		public virtual AutoSettingsCategory GetLastChoosenCategory() { return null; }

		public virtual void OnDoOverrides()
		{
		}

		/// <summary>
		/// Overrides a variable in application side. This variable should be set during PluginDisplayable constructor.
		/// </summary>
		/// <param name="VariableName"></param>
		/// <param name="NewValue"></param>
		public void OverrideVariable(string VariableName, object NewValue)
		{
			// Without a subscriber the override is silently dropped; with one, a null NewValue
			// throws here because GetType is called on it.
			if (EventOverrideVariable != null)
			{
				EventOverrideVariable(VariableName, NewValue, NewValue.GetType());
			}
		}

		public virtual void Serialize(Hashtable hash, bool bWrite)
		{
			if (bWrite)
			{
				// Only writing is handled; reading leaves the object unchanged.
				hash["typeof"] = "pluginautosettings";
			}
		}
    }

	public abstract class WizardAutoSettings : AutoSettings
	{
		public WizardAutoSettings() : base()
		{
		}

		~WizardAutoSettings()
		{
		}
	}


	/// <summary>
	/// class defines item groups  settings of the plugin. such plugins must override AutoSettingsCategory to create a class with custom datas to store. As this does only define one group of settings, AutoSettingsCategory class can also be used directly.
	/// </summary>
	public class AutoSettingsCategory
	{
		private string _Categories;
		private Icon _Icon;
		private Image _Image;
		private string	_Name;
		private string	_Description;

		private AutoSettings _Parent;
		public AutoSettingsCategory(AutoSettings Parent)
		{
			_Categories = "Missing";
			_Icon = null;
			_Image = null;
			_Name = "Missing";
			_Parent = Parent;
			_Description = "";
		}

		public AutoSettingsCategory(AutoSettings Parent, string Name, string Description, string Categories, Icon Icon)
		{
			_Categories = Categories;
			_Icon = Icon;
			_Image = null;
			_Name = Name;
			_Description = Description;
			_Parent = Parent;
		}

		public AutoSettingsCategory(AutoSettings Parent, string Name, string Description, string Categories, Image Image)
		{
			_Categories = Categories;
			_Icon = null;
			_Image = Image;
			_Name = Name;
			_Description = Description;
			_Parent = Parent;
		}

		public AutoSettings GetAutoSettingsPlugin()
		{
			return _Parent;
		}
		public AutoSettings AutoSettingsPluginParent 
		{
			get {return _Parent;}
		}

        /// <summary>
	    /// Name of the current group of settings.
	    /// </summary>
		public string Name
		{
			get {return _Name;}
			set { _Name = value;}
		}
	
        /// <summary>
	    /// Description of the current group of settings.
	    /// </summary>
		public string Description
		{
			get {return _Description;}
			set { _Description = value;}
		}

        /// <summary>
	    /// Categories paths + names as a string separated by '/' characters separators.
            /// example: compatibility/gostai/urbi/Robots.
            /// The described categories in this example are compatibility categoriers and for devices compatibilites with AIs. In some robots shall inherit from motors and such, they need further description. 
            /// Here is the subpath does it for this particular group of settings.
            /// Useful to build recursive trees.
	    /// </summary>
		public string Categories
		{
			get {return _Categories;}
			set { _Categories = value;}
		}

        /// <summary>
	    /// Icon linked to the group of settings.
	    /// </summary>
		public Icon Icon
		{
			get { return _Icon;}
			set { _Icon = value;}
		}

        /// <summary>
	    /// Image linked to the group of settings.
	    /// </summary>
		public Image Image
		{
			get { return _Image;}
			set { _Image = value;}
		}
    }



	/// <summary>
	/// class defines item groups  settings of the plugin. such plugins must override AutoSettingsCategory to create a class with custom datas to store. As this does only define one group of settings, AutoSettingsCategory class can also be used directly.
	/// </summary>
	public class WizardAutoSettingsCategory : AutoSettingsCategory
	{
		private bool _LocationRequired;
		private bool _NameRequired;
		private bool _CreatesolutionDirectoryEnabled;

		public WizardAutoSettingsCategory(WizardAutoSettings ParentWizard) : base(ParentWizard)
		{
			_LocationRequired = true;
			_NameRequired = true;
			_CreatesolutionDirectoryEnabled = false;
		}

		public WizardAutoSettingsCategory(WizardAutoSettings ParentWizard, string Name, string Description, string Categories, Icon Icon) : base(ParentWizard, Name, Description, Categories, Icon)
		{
			_LocationRequired = true;
			_NameRequired = true;
			_CreatesolutionDirectoryEnabled = false;
		}

		public WizardAutoSettingsCategory(WizardAutoSettings ParentWizard, string Name, string Description, string Categories, Image Image) : base(ParentWizard, Name, Description, Categories, Image)
		{
			_LocationRequired = true;
			_NameRequired = true;
			_CreatesolutionDirectoryEnabled = false;
		}


		/// <summary>
		/// specifies if the wizard category chosen, if chosen, requires a location field non empty. shall be default in constructor and can be queried after category has been choosen.
		/// </summary>
		public bool LocationRequired
		{
			get {return _LocationRequired;}
			set { _LocationRequired = value;}
		}
	
		/// <summary>
		/// specifies if the wizard category chosen, if chosen, requires a name field non empty. shall be default in constructor and can be queried after category has been choosen.
		/// </summary>
		public bool NameRequired
		{
			get {return _NameRequired;}
			set { _NameRequired = value;}
		}

		/// <summary>
		/// specifies if the wizard category is able to create a specific subdirectory inside the solution path. shall be default in constructor and can be queried after category has been choosen.
		/// </summary>
		public bool CreatesolutionDirectoryEnabled
		{
			get {return _CreatesolutionDirectoryEnabled;}
			set { _CreatesolutionDirectoryEnabled = value;}
		}
	}

	/// <summary>
	/// parameters given by the application. Plugin implementers shall implement an override of this class and be vigilant to handle the parameters correctly.
	/// </summary>
	public class AutoSettingsCategoryStartupParameters
	{
		string _Param1;
		string _Param2;
		string _Param3;
        public AutoSettingsCategoryStartupParameters(string Param1, string Param2, string Param3)
        {
            _Param1 = Param1;
            _Param2 = Param2;
            _Param3 = Param3;
        }
		
        public AutoSettingsCategoryStartupParameters(string Param1)
        {
            _Param1 = Param1;
            _Param2 = "";
            _Param3 = "";
        }

        public AutoSettingsCategoryStartupParameters()
		{
			_Param1 = "";
			_Param2 = "";
			_Param3 = "";
		}

		/// <summary>
		/// first parameter, for all sub classes, could shall be used personalized by developers.
		/// </summary>
		public string Param1
		{
			get {return _Param1;}
			set { _Param1 = value;}
		}

        /// <summary>
        /// second parameter, for all sub classes, could shall be used personalized by developers.
        /// </summary>
        public string Param2
        {
            get { return _Param2; }
            set { _Param2 = value; }
        }

        /// <summary>
        /// third parameter, for all sub classes, could shall be used personalized by developers.
        /// </summary>
        public string Param3
        {
            get { return _Param3; }
            set { _Param3 = value; }
        }

    }

	/// <summary>
	/// Wizard parameters given by the application. Plugin implementers shall implement an override of this class and be vigilant to handle the parameters correctly.
	/// </summary>
	public class WizardCategoryStartupParameters : AutoSettingsCategoryStartupParameters
	{
		private string _Location;
		private string _Name;
		private bool _CreateSolutionDirectory;
		public WizardCategoryStartupParameters() : base("", "", "")
		{
            _Location = "";
			_Name = "";
			_CreateSolutionDirectory = false;
		}

        public WizardCategoryStartupParameters(string Location, string Name) : base(Location, Name, "")
		{
            _Location = Location;	
			_Name = Name;
			_CreateSolutionDirectory = false;
        }

        public WizardCategoryStartupParameters(string Location, string Name, bool bCreateSolutionDirectory)
            : base(Location, Name, "")
		{
            _Location = Location;	
			_Name = Name;
			_CreateSolutionDirectory = bCreateSolutionDirectory;
		}

		/// <summary>
		/// Location where to create the wizard project.
		/// </summary>
        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }


        /// <summary>
		/// Name of the project created.
		/// </summary>
		public string Name
		{
			get {return _Name;}
			set { _Name = value;}
		}

		/// <summary>
		/// Whether to create the wizard solution directory. It is useful when creating a solution including multiple projects in later stage. Depends of the wizard plugin implementation, but all wizard plugins shall understand this member.
		/// </summary>
		public bool CreateSolutionDirectory
		{
			get {return _CreateSolutionDirectory;}
			set { _CreateSolutionDirectory = value;}
		}
	}

	/// <summary>
	/// Settings whose categories hold items (device configurations) to choose from.
	/// After a category is choosen, the plugin provides the list of items of that category, and one item can be choosen and its settings opened.
	/// If no category items are needed, just derive AutoSettings directly.
	/// </summary>
	public abstract class AutoSettingsWithCategoryItems : AutoSettings
	{
		public abstract ArrayList GetCategoryItems();
		public abstract bool ChooseCategoryItem(GenericDeviceIniFileConfig ItemConfig);

		public abstract bool OpenCategoryItemSettings();
		public abstract bool OpenCategoryItemDefaultSettings();

		public virtual bool QueryItemByIdentifier(string Identifier, ref AutoSettingsCategory Category, ref GenericDeviceIniFileConfig Config)
		{
			return false;
		}

		/// <summary>
		/// Returns a list of overridable variables (strings). default implementation returns empty list.
		/// </summary>
		/// <returns>a list of strings for overridables variables names overridables by the plugin.</returns>
		public virtual ArrayList GetAutoVariablesOverrides()
		{
			return new ArrayList();
		}

		/// <summary>
		/// Returns a list of required variables, useful if the plugin needs to define its own ports ran for a component (so, this is a TCP/IP port number here to store. Default implementations returns an empty list.
		/// </summary>
		/// <returns></returns>
		public virtual ArrayList GetRequiredVariables()
		{
			return new ArrayList();
		}

		/// <summary>
		/// default constructor needed for inheritence.
		/// </summary>
		protected AutoSettingsWithCategoryItems() : base()
		{
		}
	}

	public static class ConfigManagement
	{
		public static void ReloadFile(ref ArrayList ArrayToSearch, string FilePath)
		{
			// Every entry must be a GenericDeviceIniFileConfig or the foreach cast throws; only
			// the first matching file is reloaded.
			foreach (GenericDeviceIniFileConfig disk in ArrayToSearch)
			{
				// Only the stored path is lowered, so FilePath must already be passed in lower
				// case to match; the file is read again from the stored path, which keeps its case.
				if (disk.FilePath.ToLower() == FilePath)
				{
					disk.FromFile(disk.FilePath);		// calls fromprofile of child, not of this...
					// Forced valid after reloading because the INI reading does not set it itself.
					disk.Valid = true;				// just to be sure- the INI form usually doesn't set the valid byte
					break;
				}
			}
		}

		/// <summary>
		/// An INI file is taken only when its [plugin] settingsassembly entry equals,
		/// case-insensitively, this plugin's lower-case assembly file name and its device category
		/// equals the requested one; other files are skipped without error.
		/// </summary>
		public static void ProcessINIFile<T>(string FilePath,  AutoSettings ParentPlugin, ref ArrayList _DevicesCache, ref ArrayList _CategoriesCache, CommonsManaged.ActiveEntityClasses EntityClasses, string AutoSettingsCategoryName, string AssemblyFileRequestedCategory) where T : GenericDeviceIniFileConfig, new()
		{
			string buffer = "";
			// get settings assembly name of plugin
			Win32Calls.Registry.GetPrivateProfileStringW("plugin", "settingsassembly", "", ref buffer, FilePath);
			// check if belongs to same .net dll assembly as ours
			if (buffer != "" && buffer.ToLower() == ParentPlugin.LoadInfo.AssemblyFileName)
			{
				T disk = new T();
				// create with the good info.
				disk.FromFile(FilePath);
				// deserializes the data from INI
				if (disk.SettingsAssemblyGenericDeviceCategory == AssemblyFileRequestedCategory)
				{

					ConfigManagement.MergeConfigToCategory(ParentPlugin, disk, ref _DevicesCache, ref _CategoriesCache, EntityClasses, AutoSettingsCategoryName);
				}
			}
		}

		public static void MergeConfigToCategory<T>(AutoSettings ParentPlugin, T disk, ref ArrayList _DevicesCache, ref ArrayList _CategoriesCache, CommonsManaged.ActiveEntityClasses EntityClasses, string AutoSettingsCategoryName) where T : GenericDeviceIniFileConfig, new()
		{
			// Every config is added to the device cache; categories are shared by family string,
			// so devices of the same family land in one category, created once with description
			// "Manufacturer Family series".
			string cfamilystring = disk.ToAutoSettingsCategoryFamilyString(); // generates device family category string
			CoreDeviceAutoSettingsCategory foundcategory = null; // search the category for of the family

			_DevicesCache.Add(disk);
			// Every entry of the categories cache must be a CoreDeviceAutoSettingsCategory, or the
			// foreach cast throws.
			foreach (CoreDeviceAutoSettingsCategory x in _CategoriesCache)
			{
				if (x.Categories == cfamilystring)
				{
					foundcategory = x;
					break;
				}
			}

			// Manage categories for device inside the Category
			if (foundcategory == null) // not still in the list? group by category if necessary
			{
				foundcategory = new CoreDeviceAutoSettingsCategory(ParentPlugin, EntityClasses, AutoSettingsCategoryName, disk.Manufacturer + " " + disk.ManufacturerFamily + " series", cfamilystring, disk.Image);
				foundcategory.Image = disk.Image;
				_CategoriesCache.Add(foundcategory);
			}
		}
	}
}
