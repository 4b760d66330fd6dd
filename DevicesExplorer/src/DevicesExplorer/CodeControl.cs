/*
 * A Windows Forms control that writes sample client code into a multiline text box. The code
 * connects to a local server, looks up the selected robot by name and queries each selected
 * device. SetInfos resets the per-class name counters, then dispatches on the language chosen at
 * construction: C++, C++/CLI or C#. Each generator emits text through the Write helpers, which
 * prefix the current tab depth, and brackets every brace block with IncTab/DecTab so the depth
 * returns to zero at the end. SetInfos only appends, so callers that want a fresh listing call
 * Clear first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrivel;
using Belrivel.CommonsManaged;
using Moda;


namespace DevicesExplorer
{
    public class CodeControl : UserControl
    {
        /// <summary>
        /// Output language, set only by the constructors; it picks both the generator and the
        /// fallback query template.
        /// </summary>
        CodeTypes _CodeType;
        /// <summary>
        /// Current indentation depth, in tab characters, applied by Write and WriteLine; each
        /// generator raises it three times and lowers it three times.
        /// </summary>
        int tabs;
        /// <summary>
        /// One ClassCounter per device class seen in the current listing, used to number generated
        /// variable names.
        /// </summary>
        ArrayList _ClassCounter;

        private IContainer components = null;
        private TextBox textBox1;

        /// <summary>
        /// Defaults to C++ output.
        /// </summary>
        public CodeControl()
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
            _CodeType = CodeTypes.CPP;
            tabs = 0;
            _ClassCounter = new ArrayList();
        }

        public CodeControl(CodeTypes type)
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
            _CodeType = type;
            tabs = 0;
            _ClassCounter = new ArrayList();
        }

        public void Clear()
        {
            textBox1.Clear();
        }

        public void SetInfos(UserSelection selection)
        {
            // Resetting here restarts variable numbering at 0 for every listing.
            _ClassCounter.Clear();
            // With no device selected there is no code to write.
            if (selection.Devices.Count == 0)
                return;
            switch (_CodeType)
            {
                case CodeTypes.CPP:
                    DoCPP(selection);
                    break;
                case CodeTypes.CPPCLI:
                    DoCPPCLI(selection);
                    break;
                case CodeTypes.CS:
                    DoCS(selection);
                    break;
            }
        }

        /// <summary>
        /// Returns the next free index for the class and advances it. The first call for a class
        /// returns 0 and stores a counter already at 1. For example, two DeviceContact entries and
        /// then a DeviceJoint yield 0, 1 and 0, giving pDeviceContact0, pDeviceContact1 and
        /// pDeviceMotor0 in C++.
        /// </summary>
        int GetClassCounterInc(ActiveEntityClasses _class)
        {
            int v = -1;
            foreach (ClassCounter c in _ClassCounter)
            {
                if (c.Class == _class)
                {
                    v = c.Counter;
                    c.Counter++;
                    break;
                }
            }
            // -1 means no entry matched, because stored counters never go below 1.
            if (v == -1)
            {
                v = 0;
                ClassCounter cc = new ClassCounter(_class);
                cc.Counter++;
                _ClassCounter.Add(cc);
            }
            return v;
        }

        /// <summary>
        /// Builds a string of `tabs` tab characters; a depth of zero or less adds nothing.
        /// </summary>
        void WriteTabs()
        {
            string stabs = "";
            for (int i = 0; i < tabs; i++)
                stabs += "\t";
            // Each append replaces the whole Text with a longer string.
            textBox1.Text += stabs;
        }

        /// <summary>
        /// Indented start of a line that a later WriteNT or WriteLineNT continues without
        /// indentation.
        /// </summary>
        void Write(string s)
        {
            WriteTabs();
            textBox1.Text += s;
        }

        /// <summary>
        /// The NT variants skip indentation, for text that continues the current line.
        /// </summary>
        void WriteNT(string s)
        {
            textBox1.Text += s;
        }


        void WriteLine(string s)
        {
            WriteTabs();
            textBox1.Text += s + Environment.NewLine;
        }

        void WriteLineNT(string s)
        {
            textBox1.Text += s + Environment.NewLine;
        }

        void IncTab()
        {
            tabs++;
        }

        void DecTab()
        {
            tabs--;
        }

        /// <summary>
        /// Maps a device class to the type name used in generated declarations and variable names.
        /// Some names differ from the enum member, such as DeviceVisionSensor becoming DeviceCamera
        /// and DeviceJoint becoming DeviceMotor. Any unlisted class becomes the generic "Device".
        /// </summary>
        string GetNameFromClass(ActiveEntityClasses _class)
        {
            string v = "Device";
            switch (_class)
            {
                case ActiveEntityClasses.DeviceActuatingCylinder:
                    v = "DeviceActuatingCylinder";
                    break;
                case ActiveEntityClasses.DeviceAirPressure:
                    v = "DeviceAirPressure";
                    break;
                case ActiveEntityClasses.DeviceContact:
                    v = "DeviceContact";
                    break;
                case ActiveEntityClasses.DeviceVisionSensor:
                    v = "DeviceCamera";
                    break;
                case ActiveEntityClasses.DeviceJoint:
                    v = "DeviceMotor";
                    break;
                case ActiveEntityClasses.DeviceDistanceSensor:
                    v = "DeviceDistance";
                    break;
                case ActiveEntityClasses.DeviceJointServo:
                    v = "DeviceServoMotor";
                    break;
                case ActiveEntityClasses.DeviceSurfaceMotion:
                    v = "DeviceSurfaceMotion";
                    break;
                case ActiveEntityClasses.DeviceRotationalAccelGyro:
                    v = "DeviceAccelGyro";
                    break;
                case ActiveEntityClasses.DeviceEmitterReceiver:
                    v = "DeviceEmitterReceiver";
                    break;
            }
            return v;
        }

        /// <summary>
        /// Maps a device class to the robot query method written in the generated call.
        /// </summary>
        string GetQueryNameFromClass(ActiveEntityClasses _class)
        {
            string v = "";
            switch (_class)
            {
                case ActiveEntityClasses.DeviceActuatingCylinder:
                    v = "QueryCoreDeviceActuatingCylinder";
                    break;
                case ActiveEntityClasses.DeviceAirPressure:
                    v = "QueryCoreDeviceAirPressure";
                    break;
                case ActiveEntityClasses.DeviceContact:
                    v = "QueryCoreDeviceContact";
                    break;
                case ActiveEntityClasses.DeviceVisionSensor:
                    v = "QueryCoreDeviceCamera";
                    break;
                case ActiveEntityClasses.DeviceJoint:
                    v = "QueryCoreDeviceMotor";
                    break;
                case ActiveEntityClasses.DeviceDistanceSensor:
                    v = "QueryCoreDeviceDistance";
                    break;
                case ActiveEntityClasses.DeviceJointServo:
                    v = "QueryCoreDeviceServoMotor";
                    break;
                case ActiveEntityClasses.DeviceSurfaceMotion:
                    v = "QueryCoreDeviceSurfaceMotion";
                    break;
                case ActiveEntityClasses.DeviceAccelGyro:
                    v = "QueryDeviceAccelGyro";
                    break;
                case ActiveEntityClasses.DeviceEmitterReceiver:
                    v = "QueryDeviceEmitterReceiver";
                    break;
            }
            // Classes with no dedicated query fall back to the generic templated query, spelled
            // with the namespace separator of the chosen language.
            if (v == "")
            {
                switch (_CodeType)
                {
                    case CodeTypes.CPP:
                        v = "QueryDevice<Belrivel::Moda::Device>";
                        break;
                    case CodeTypes.CPPCLI:
                        v = "QueryDevice<Moda::Device>";
                        break;
                    case CodeTypes.CS:
                        v = "QueryDevice<Moda.Device>";
                        break;
                }
            }
            return v;
        }

        /// <summary>
        /// Emits C++ that heap-allocates a connection and the device objects. Every variable gets a
        /// null test, and each device is deleted at the end, followed by the connection.
        /// </summary>
        void DoCPP(UserSelection selection)
        {
            ArrayList arrDevices = new ArrayList();
            WriteLine("//Sample C++ code (over MODAxxxx.lib) to use device(s) from a robotPHX");
            WriteLine("");
            WriteLine("//...");
            WriteLine("");
            WriteLine("//First open connection on the MODA server (Exec must be run and TCP port 13000 free !)");
            WriteLine("");
            WriteLine("ModaCPP::Connection *connection=new ModaCPP::Connection(true);");
            WriteLine("if(connection->Connect(\"127.0.0.1\"))");
            // The depth is raised before writing "{", so the brace itself sits at the inner level,
            // as do the lines that follow.
            IncTab();
            WriteLine("{");
            WriteLine("//Find the robot");
            WriteLine("ModaCPP::RobotPHX *robot=connection->QueryRobotPHX(\"" + selection.Robot.Name + "\");");
            WriteLine("if(robot!=NULL)");
            IncTab();
            WriteLine("{");
            WriteLine("//Find device(s)");
            foreach (UserDevice userDevice in selection.Devices)
            {
                // The variable name is "p" plus the type name plus the per-class index, such as
                // pDeviceCamera0. The same name is kept in arrDevices for the null checks and the
                // deletes.
                string sDeviceName = "p" + this.GetNameFromClass(userDevice.Class) + this.GetClassCounterInc(userDevice.Class);
                arrDevices.Add(sDeviceName);
                // The declaration is split across Write and WriteLineNT so that only its start is
                // indented.
                Write("ModaCPP::" + this.GetNameFromClass(userDevice.Class) + " * " + sDeviceName + "=");
                WriteLineNT(" robot->" + this.GetQueryNameFromClass(userDevice.Class) + "(\"" + userDevice.FullName + "\");");
            }
            WriteLine("");
            Write("if( ");
            int i;
            // Joins the null tests with "&& " between items but not after the last. With two
            // devices the line reads "if( (pA!=NULL) && (pB!=NULL)  )".
            for (i = 0; i < arrDevices.Count; i++)
            {
                string sDeviceName = arrDevices[i] as string;
                WriteNT("(" + sDeviceName + "!=NULL) ");
                if (i != arrDevices.Count - 1)
                {
                    WriteNT("&& ");
                }
            }
            WriteLineNT(" )");
            IncTab();
            WriteLine("{");
            WriteLine("//All devices are OK, do your program here ...");
            WriteLine("");
            WriteLine("//...");
            WriteLine("");
            WriteLine("}");
            // Closes the "all devices OK" block; the deletes are written one level out, still
            // inside the robot check.
            DecTab();
            WriteLine("//delete your devices at the end");
            // Deletes are emitted in declaration order, each guarded by its own null test.
            foreach (string sDeviceName in arrDevices)
            {
                WriteLine("if(" + sDeviceName + "!=NULL) delete " + sDeviceName + ";");
            }
            WriteLine("}");
            DecTab();
            WriteLine("}");
            DecTab();
            WriteLine("connection->Disconnect();");
            WriteLine("delete connection;");
        }

        /// <summary>
        /// Same structure as DoCPP, but with managed handles (^, gcnew) and nullptr tests. No
        /// device deletes are emitted, only a note that the garbage collector handles them.
        /// </summary>
        void DoCPPCLI(UserSelection selection)
        {
            ArrayList arrDevices = new ArrayList();
            WriteLine("//Sample C++ CLI code (over Belrivel.Moda.dll assembly) to use device(s) from a robotPHX");
            WriteLine("");
            WriteLine("//...");
            WriteLine("");
            WriteLine("//First open connection on the MODA server (Exec must be run and TCP port 13000 free !)");
            WriteLine("");
            WriteLine("Moda::Connection ^connection=gcnew Moda::Connection(true);");
            WriteLine("if(connection->Connect(\"127.0.0.1\"))");
            IncTab();
            WriteLine("{");
            WriteLine("//Find the robot");
            WriteLine("Moda::RobotPHX ^robot=connection->QueryRobotPHX(\"" + selection.Robot.Name + "\");");
            WriteLine("if(robot!=nullptr)");
            IncTab();
            WriteLine("{");
            WriteLine("//Find device(s)");
            foreach (UserDevice userDevice in selection.Devices)
            {
                // Same "p"-prefixed numbering as the C++ output.
                string sDeviceName = "p" + this.GetNameFromClass(userDevice.Class) + this.GetClassCounterInc(userDevice.Class);
                arrDevices.Add(sDeviceName);
                Write("Moda::" + this.GetNameFromClass(userDevice.Class) + " ^ " + sDeviceName + "=");
                WriteLineNT(" robot->" + this.GetQueryNameFromClass(userDevice.Class) + "(\"" + userDevice.FullName + "\");");
            }
            WriteLine("");
            Write("if( ");
            int i;
            for (i = 0; i < arrDevices.Count; i++)
            {
                string sDeviceName = arrDevices[i] as string;
                WriteNT("(" + sDeviceName + "!=nullptr) ");
                if (i != arrDevices.Count - 1)
                {
                    WriteNT("&& ");
                }
            }
            WriteLineNT(" )");
            IncTab();
            WriteLine("{");
            WriteLine("//All devices are OK, do your program here ...");
            WriteLine("");
            WriteLine("//...");
            WriteLine("");
            WriteLine("}");
            DecTab();
            WriteLine("//Garbage collector will delete createdd devices for you");
            WriteLine("}");
            DecTab();
            WriteLine("}");
            DecTab();
            WriteLine("connection->Disconnect();");
        }

        /// <summary>
        /// Same structure again in C# syntax, with null tests and no deletes.
        /// </summary>
        void DoCS(UserSelection selection)
        {
            ArrayList arrDevices = new ArrayList();
            WriteLine("//Sample C# code (over Belrivel.Moda.dll assembly) to use device(s) from a robotPHX");
            WriteLine("");
            WriteLine("//...");
            WriteLine("");
            WriteLine("//First open connection on the MODA server (Exec must be run and TCP port 13000 free !)");
            WriteLine("");
            WriteLine("Moda.Connection connection=new Moda.Connection(true);");
            WriteLine("if(connection.Connect(\"127.0.0.1\"))");
            IncTab();
            WriteLine("{");
            WriteLine("//Find the robot");
            WriteLine("Moda.RobotPHX robot=connection.QueryRobotPHX(\"" + selection.Robot.Name + "\");");
            WriteLine("if(robot!=null)");
            IncTab();
            WriteLine("{");
            WriteLine("//Find device(s)");
            foreach (UserDevice userDevice in selection.Devices)
            {
                // Unlike the C++ variants, C# names carry no "p" prefix, such as DeviceContact0.
                string sDeviceName = this.GetNameFromClass(userDevice.Class) + this.GetClassCounterInc(userDevice.Class);
                arrDevices.Add(sDeviceName);
                Write("Moda." + this.GetNameFromClass(userDevice.Class) + " " + sDeviceName + "=");
                WriteLineNT(" robot." + this.GetQueryNameFromClass(userDevice.Class) + "(\"" + userDevice.FullName + "\");");
            }
            WriteLine("");
            Write("if( ");
            int i;
            // Same "&& " joining as the other generators.
            for (i = 0; i < arrDevices.Count; i++)
            {
                string sDeviceName = arrDevices[i] as string;
                WriteNT("(" + sDeviceName + "!=null) ");
                if (i != arrDevices.Count - 1)
                {
                    WriteNT("&& ");
                }
            }
            WriteLineNT(" )");
            IncTab();
            WriteLine("{");
            WriteLine("//All devices are OK, do your program here ...");
            WriteLine("");
            WriteLine("//...");
            WriteLine("");
            WriteLine("}");
            DecTab();
            WriteLine("//Garbage collector will delete createdd devices for you");
            WriteLine("}");
            DecTab();
            WriteLine("}");
            DecTab();
            // Tabs is back to zero here, matching the three IncTab calls above.
            WriteLine("connection.Disconnect();");
        }

        /// <summary>
        /// Standard Windows Forms dispose pattern: owned components are released only on explicit
        /// disposal, then the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a borderless, non-wrapping multiline text box with both scroll bars, anchored on
        /// all four sides so it resizes with the control. The control itself fills its parent
        /// through the Dock setting in the constructors.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Location = new Point(3, 3);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = ScrollBars.Both;
            this.textBox1.Size = new Size(432, 217);
            this.textBox1.TabIndex = 0;
            this.textBox1.WordWrap = false;
            // 
            // CodeControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Name = "CodeControl";
            this.Size = new Size(438, 223);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

    /// <summary>
    /// Mutable per-class entry; GetClassCounterInc reads and bumps Counter in place inside the
    /// list.
    /// </summary>
    class ClassCounter
    {
        public ActiveEntityClasses Class;
        /// <summary>
        /// Next index to hand out for Class.
        /// </summary>
        public int Counter;

        public ClassCounter(ActiveEntityClasses _Class)
        {
            Class = _Class;
            Counter = 0;
        }
    }
}
