/*
 * Main window of the device explorer. The user connects to a server, picks a robot PHX from the
 * names it reports, then selects devices, and the selection is pushed into three CodeControl tabs.
 * Control flows from buttonConnect_Click to Connect, which fills the combo box. A combo choice
 * goes through QueryRobotPHX to DisplayDevices, which tags each list item with a UserDevice. A
 * list selection gathers those tags into a UserSelection for SetCodeTaPagesInfos. _Connection,
 * _SelectedRobot and _Pages are the state the handlers share, and the Settings class exposes one
 * shared instance through Default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevicesExplorer;

namespace WindowsApplication1
{
    namespace Properties
    {
        /// <summary>
        /// Settings declares no setting properties of its own, so Default exposes only what
        /// ApplicationSettingsBase provides.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
        internal sealed class Settings : System.Configuration.ApplicationSettingsBase
        {
            /// <summary>
            /// The settings instance is wrapped by SettingsBase.Synchronized, so one shared,
            /// synchronized instance serves all callers.
            /// </summary>
            private static Settings defaultInstance = ((Settings)(System.Configuration.SettingsBase.Synchronized(new Settings())));

            /// <summary>
            /// Returns the one instance built when the type was first initialized; no new instance
            /// is created per call.
            /// </summary>
            public static Settings Default
            {
                get
                {
                    return defaultInstance;
                }
            }

            public Settings()
            {
            }
        }
    }
}

namespace WindowsApplication1
{
    /// <summary>
    /// Main window. The user connects to the server, picks a robot and devices, and all three code
    /// tabs are filled for that selection.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Default server address. buttonConnect_Click overwrites it from the text box before each
        /// Connect, and the failure message reports it.
        /// </summary>
        string ModaServerAddress = "localhost";
        /// <summary>
        /// Null whenever no connection is open; Disconnect and Dispose test for null before using
        /// it.
        /// </summary>
        Moda.Connection _Connection;
        /// <summary>
        /// Robot chosen in the combo box, or null. DisplayDevices gets it, and
        /// listView1_SelectedIndexChanged copies it into each new UserSelection.
        /// </summary>
        Moda.RobotPHX _SelectedRobot;
        TabPage[] _Pages;

        private IContainer components = null;
        private Label label1;
        private TextBox textBoxIPAddr;
        private Button buttonConnect;
        private GroupBox groupBoxDevices;
        private Label label2;
        private ComboBox comboBoxPHXS;
        private Label label3;
        private ListView listView1;
        private CheckBox checkBoxREcurseInSubPHXs;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private GroupBox groupBoxCode;
        private TabControl tabControl1;
        private TabPage tabPageCPP;
        private TabPage tabPageCPPCLI;
        private TabPage tabPageCS;

        public Form1()
        {
            _Connection = null;
            InitializeComponent();
            this.comboBoxPHXS.Sorted = true;
            // Seeds the text box, so a first click on Connect targets "localhost" unless the user
            // edits it.
            this.textBoxIPAddr.Text = ModaServerAddress;
            // InitializeComponent already hooked CheckedChanged, so this change from false runs
            // DisplayDevices(null). That clears and disables the list and returns before
            // ClearCodeTabPages, which matters because _Pages is still null here.
            checkBoxREcurseInSubPHXs.Checked = true;
            // Each tab page holds exactly one CodeControl; ClearCodeTabPages and
            // SetCodeTaPagesInfos read it as Controls[0].
            tabPageCPP.Controls.Add(new CodeControl(CodeTypes.CPP));
            tabPageCPPCLI.Controls.Add(new CodeControl(CodeTypes.CPPCLI));
            tabPageCS.Controls.Add(new CodeControl(CodeTypes.CS));
            // The order here sets which pages are refreshed, and this array is the only list they
            // use.
            _Pages=new TabPage[] { tabPageCPP, tabPageCPPCLI, tabPageCS };

            // Starts in the disconnected state, with the groups disabled and the list empty.
            Disconnect();
        }

        /// <summary>
        /// Any earlier connection is dropped first; b stays true on failure so the UI ends up
        /// disconnected again.
        /// </summary>
        public void Connect()
        {
            bool b=true;
            Disconnect();
            // A new Connection is made for each attempt; if Connect returns false, the closing
            // Disconnect call disconnects and drops it.
            _Connection = new Moda.Connection(false);
            if (_Connection.Connect(ModaServerAddress))
            {
                this.groupBoxDevices.Enabled = true;
                this.groupBoxCode.Enabled = true;
                // The robot list is added only after a successful connect; the combo box sorts it.
                string[] robotPHXs = _Connection.GetRobotPHXsList();
                foreach (string s in robotPHXs)
                {
                    this.comboBoxPHXS.Items.Add(s);
                }
                b = false;
            }
            else
            {
                // After this message b is still true, so the window returns to the disabled, empty
                // state.
                MessageBox.Show("Unable to connect to " + ModaServerAddress, "Devices Explorer", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
            if (b)
                Disconnect();
        }

        public void Disconnect()
        {
            // With no connection, only the UI reset below runs, which lets the constructor,
            // Connect and buttonConnect_Click all call this freely.
            if (_Connection != null)
            {
                _Connection.Disconnect();
                _Connection = null;
            }
            _SelectedRobot = null;
            this.groupBoxDevices.Enabled = false;
            this.groupBoxCode.Enabled = false;
            this.comboBoxPHXS.Items.Clear();
        }

        /// <summary>
        /// The address is read from the text box only when the user clicks, so typing alone changes
        /// nothing.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            Disconnect();
            ModaServerAddress = textBoxIPAddr.Text;
            Connect();
        }

        private void comboBoxPHXS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no item selected, the robot is cleared and DisplayDevices disables the list.
            if (this.comboBoxPHXS.SelectedItem is String)
                _SelectedRobot = _Connection.QueryRobotPHX(this.comboBoxPHXS.SelectedItem as String);
            else
                _SelectedRobot = null;
            // Also runs when the robot becomes null, so the device list never shows devices of a
            // previous robot.
            DisplayDevices(_SelectedRobot);
        }

        void DisplayDevices(Moda.RobotPHX SelectedRobot)
        {
            this.listView1.Items.Clear();
            // This early return also skips ClearCodeTabPages.
            if (SelectedRobot == null)
            {
                this.listView1.Enabled = false;
                return;
            }
            this.listView1.Enabled = true;
            // The checkbox decides whether devices inside sub PHXs are listed too.
            string[] devices=SelectedRobot.GetEntitiesList(Belrivel.CommonsManaged.ActiveEntityClasses.Device,this.checkBoxREcurseInSubPHXs.Checked);
            foreach (string s in devices)
            {
                // Default kept when the device query below returns null.
                Belrivel.CommonsManaged.ActiveEntityClasses _class=Belrivel.CommonsManaged.ActiveEntityClasses.Unknown;
                ListViewItem item = new ListViewItem();
                item.Text = s;
                ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem();
                subitem.Text = "?";
                // The class column shows "?" and the class stays Unknown when the device query
                // returns nothing; code generation then uses the generic Device type.
                Moda.Device d = SelectedRobot.QueryDevice<Moda.Device>(s, Belrivel.CommonsManaged.ActiveEntityClasses.Unknown) as Moda.Device;
                if (d != null)
                {
                    // The class column shows the enum member's name, and _class stores the same
                    // value for code generation.
                    subitem.Text=d.GetClass().ToString();
                    _class = d.GetClass();
                }
                item.SubItems.Add(subitem);
                this.listView1.Items.Add(item);
                DevicesExplorer.UserDevice userDevice = new DevicesExplorer.UserDevice(s, _class);
                // The Tag carries the name and class that listView1_SelectedIndexChanged later
                // reads back.
                item.Tag=userDevice;
            }
            // Reloading the device list clears the code tabs, since their text described the old
            // selection.
            ClearCodeTabPages();
        }

        void ClearCodeTabPages()
        {
            DevicesExplorer.CodeControl codecontrol;
            foreach (TabPage p in this._Pages)
            {
                // Pages are visited in _Pages order (C++, C++ cli, C#). A page whose first control
                // is not a CodeControl would give null here and throw on Clear.
                codecontrol = p.Controls[0] as DevicesExplorer.CodeControl;
                codecontrol.Clear();
            }
        }

        void SetCodeTaPagesInfos(DevicesExplorer.UserSelection selection)
        {
            DevicesExplorer.CodeControl codecontrol;
            foreach (TabPage p in this._Pages)
            {
                codecontrol = p.Controls[0] as DevicesExplorer.CodeControl;
                // Every tab gets the same selection object, so all three describe the same robot
                // and devices.
                codecontrol.SetInfos(selection);
            }
        }

        /// <summary>
        /// Every selection change rebuilds all code tabs from the items now selected, in the list's
        /// selection order.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no items selected, Devices stays empty and SetInfos is still called with only
            // the robot set.
            ClearCodeTabPages();
            DevicesExplorer.UserSelection selection = new DevicesExplorer.UserSelection();
            selection.Robot = _SelectedRobot;
            DevicesExplorer.UserDevice userDevice;
            foreach (ListViewItem p in this.listView1.SelectedItems)
            {
                // Every item gets its Tag in DisplayDevices, so this holds the device name and
                // class from that load.
                userDevice=p.Tag as DevicesExplorer.UserDevice;
                selection.Devices.Add(userDevice);
            }
            SetCodeTaPagesInfos(selection);
        }

        private void checkBoxREcurseInSubPHXs_CheckedChanged(object sender, EventArgs e)
        {
            // Reloads the list for the same robot, which drops the current selection and clears
            // the code tabs.
            DisplayDevices(_SelectedRobot);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // An open connection is disposed together with the form, only on the disposing path.
            if (disposing && (_Connection != null))
            {
                _Connection.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires four handlers: the Connect click, the checkbox change and
        /// both selection changes. The combo box uses DropDownList, so its SelectedItem is always
        /// one of the listed robot names or null.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBoxIPAddr = new TextBox();
            this.buttonConnect = new Button();
            this.groupBoxDevices = new GroupBox();
            this.checkBoxREcurseInSubPHXs = new CheckBox();
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.label3 = new Label();
            this.comboBoxPHXS = new ComboBox();
            this.label2 = new Label();
            this.groupBoxCode = new GroupBox();
            this.tabControl1 = new TabControl();
            this.tabPageCPP = new TabPage();
            this.tabPageCPPCLI = new TabPage();
            this.tabPageCS = new TabPage();
            this.groupBoxDevices.SuspendLayout();
            this.groupBoxCode.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(293, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "1] Enter Exec IP addr (or network name) then press connect:";
            // 
            // textBoxIPAddr
            // 
            this.textBoxIPAddr.Location = new Point(305, 10);
            this.textBoxIPAddr.Name = "textBoxIPAddr";
            this.textBoxIPAddr.Size = new Size(187, 20);
            this.textBoxIPAddr.TabIndex = 1;
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new Point(496, 9);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new Size(75, 23);
            this.buttonConnect.TabIndex = 2;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new EventHandler(this.buttonConnect_Click);
            // 
            // groupBoxDevices
            // 
            this.groupBoxDevices.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.groupBoxDevices.Controls.Add(this.checkBoxREcurseInSubPHXs);
            this.groupBoxDevices.Controls.Add(this.listView1);
            this.groupBoxDevices.Controls.Add(this.label3);
            this.groupBoxDevices.Controls.Add(this.comboBoxPHXS);
            this.groupBoxDevices.Controls.Add(this.label2);
            this.groupBoxDevices.Location = new Point(11, 42);
            this.groupBoxDevices.Name = "groupBoxDevices";
            this.groupBoxDevices.Size = new Size(558, 225);
            this.groupBoxDevices.TabIndex = 3;
            this.groupBoxDevices.TabStop = false;
            this.groupBoxDevices.Text = "PHX(s) && Devices";
            // 
            // checkBoxREcurseInSubPHXs
            // 
            this.checkBoxREcurseInSubPHXs.AutoSize = true;
            this.checkBoxREcurseInSubPHXs.Location = new Point(169, 65);
            this.checkBoxREcurseInSubPHXs.Name = "checkBoxREcurseInSubPHXs";
            this.checkBoxREcurseInSubPHXs.Size = new Size(133, 17);
            this.checkBoxREcurseInSubPHXs.TabIndex = 4;
            this.checkBoxREcurseInSubPHXs.Text = "Recurse in sub PHX(s)";
            this.checkBoxREcurseInSubPHXs.UseVisualStyleBackColor = true;
            this.checkBoxREcurseInSubPHXs.CheckedChanged += new EventHandler(this.checkBoxREcurseInSubPHXs_CheckedChanged);
            // 
            // listView1
            // 
            this.listView1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(34, 87);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(509, 132);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Relative Device name";
            this.columnHeader1.Width = 330;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "DeviceClass";
            this.columnHeader2.Width = 170;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 65);
            this.label3.Name = "label3";
            this.label3.Size = new Size(139, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "3] Select devices you need:";
            // 
            // comboBoxPHXS
            // 
            this.comboBoxPHXS.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPHXS.FormattingEnabled = true;
            this.comboBoxPHXS.Location = new Point(142, 26);
            this.comboBoxPHXS.Name = "comboBoxPHXS";
            this.comboBoxPHXS.Size = new Size(410, 21);
            this.comboBoxPHXS.TabIndex = 1;
            this.comboBoxPHXS.SelectedIndexChanged += new EventHandler(this.comboBoxPHXS_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 29);
            this.label2.Name = "label2";
            this.label2.Size = new Size(130, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "2] Choose the RobotPHX:";
            // 
            // groupBoxCode
            // 
            this.groupBoxCode.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.groupBoxCode.Controls.Add(this.tabControl1);
            this.groupBoxCode.Location = new Point(11, 270);
            this.groupBoxCode.Name = "groupBoxCode";
            this.groupBoxCode.Size = new Size(558, 249);
            this.groupBoxCode.TabIndex = 4;
            this.groupBoxCode.TabStop = false;
            this.groupBoxCode.Text = "MODA Code for using selected device(s):";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageCPP);
            this.tabControl1.Controls.Add(this.tabPageCPPCLI);
            this.tabControl1.Controls.Add(this.tabPageCS);
            this.tabControl1.Location = new Point(8, 19);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(543, 224);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageCPP
            // 
            this.tabPageCPP.Location = new Point(4, 22);
            this.tabPageCPP.Name = "tabPageCPP";
            this.tabPageCPP.Padding = new Padding(3);
            this.tabPageCPP.Size = new Size(535, 198);
            this.tabPageCPP.TabIndex = 0;
            this.tabPageCPP.Text = "C++";
            this.tabPageCPP.UseVisualStyleBackColor = true;
            // 
            // tabPageCPPCLI
            // 
            this.tabPageCPPCLI.Location = new Point(4, 22);
            this.tabPageCPPCLI.Name = "tabPageCPPCLI";
            this.tabPageCPPCLI.Padding = new Padding(3);
            this.tabPageCPPCLI.Size = new Size(535, 198);
            this.tabPageCPPCLI.TabIndex = 1;
            this.tabPageCPPCLI.Text = "C++ cli";
            this.tabPageCPPCLI.UseVisualStyleBackColor = true;
            // 
            // tabPageCS
            // 
            this.tabPageCS.Location = new Point(4, 22);
            this.tabPageCS.Name = "tabPageCS";
            this.tabPageCS.Size = new Size(535, 198);
            this.tabPageCS.TabIndex = 2;
            this.tabPageCS.Text = "C#";
            this.tabPageCS.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(579, 530);
            this.Controls.Add(this.groupBoxCode);
            this.Controls.Add(this.groupBoxDevices);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.textBoxIPAddr);
            this.Controls.Add(this.label1);
            this.Name = "Form1";
            this.Text = "Marilou-Exec Devices Explorer";
            this.groupBoxDevices.ResumeLayout(false);
            this.groupBoxDevices.PerformLayout();
            this.groupBoxCode.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
