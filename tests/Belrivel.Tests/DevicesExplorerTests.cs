/*
 * Tests the devices explorer form; each test gets a form created and shown in the constructor and
 * closed in Dispose. Tests work its private controls by field name through reflection: they
 * connect, pick a robot and devices, and read the generated code from each language tab or the
 * message shown on failure.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Belrivel.CommonsManaged;
using Xunit;

namespace Belrivel.Tests
{
	/// <summary>
	/// The Devices Explorer (DevicesExplorer) against the MODA server stand-in, its window worked as a user
	/// does, on the studio's UI thread.
	/// </summary>
	[Collection("Studio")]
	public class DevicesExplorerTests : IDisposable
	{
		readonly Studio S = Studio.Instance;
		readonly ModaServer Server = ModaServer.Instance;
		WindowsApplication1.Form1 Explorer;

		public DevicesExplorerTests()
		{
			S.Do(() => { Explorer = new WindowsApplication1.Form1(); Explorer.Show(); });
		}

		public void Dispose()
		{
			S.Do(() => Explorer.Close());
		}

		T Get<T>(string Field)
		{
			// GetField returns null for a name the form does not have as a private instance field,
			// and the call then throws, so a renamed control fails here.
			return (T)typeof(WindowsApplication1.Form1).GetField(Field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Explorer);
		}

		void Connect(string Address)
		{
			Get<TextBox>("textBoxIPAddr").Text = Address;
			Get<Button>("buttonConnect").PerformClick();
		}

		List<string> Devices()
		{
			List<string> Listed = new List<string>();
			foreach (ListViewItem i in Get<ListView>("listView1").Items)
				Listed.Add(i.Text + " " + i.SubItems[1].Text);
			return Listed;
		}

		/// <summary>
		/// The code of the tab (tabPageCPP, tabPageCPPCLI or tabPageCS).
		/// </summary>
		string Code(string Tab)
		{
			return ((TextBox)Studio.Find<TextBox>(Get<TabPage>(Tab))[0]).Text;
		}

		void Select(params string[] Names)
		{
			foreach (ListViewItem i in Get<ListView>("listView1").Items)
				i.Selected = Array.IndexOf(Names, i.Text) >= 0;
		}

		[Fact]
		public void ConnectListsTheRobotsAndTheirDevicesAndTheSelectedDevicesFillTheCodeTabs()
		{
			List<string> Robots = new List<string>(), Recursive = null, Own = null;
			string CPP = null, CPPCLI = null, CS = null;
			S.Do(() =>
			{
				Connect("localhost");
				foreach (object o in Get<ComboBox>("comboBoxPHXS").Items)
					Robots.Add((string)o);
				Get<ComboBox>("comboBoxPHXS").SelectedItem = "/Rover";
				Recursive = Devices();
				// Unchecked, the list keeps only the robot's own devices, the first two of the
				// recursive list; it is checked again so the arm devices can be selected.
				Get<CheckBox>("checkBoxREcurseInSubPHXs").Checked = false;
				Own = Devices();
				Get<CheckBox>("checkBoxREcurseInSubPHXs").Checked = true;
				Select("Camera", "Arm/Elbow", "Arm/Shoulder");
				CPP = Code("tabPageCPP");
				CPPCLI = Code("tabPageCPPCLI");
				CS = Code("tabPageCS");
			});
			Assert.Equal(new[] { "/Rover", "/Walker" }, Robots);
			Func<ActiveEntityClasses, string> Class = c => c.ToString();
			Assert.Equal(new[] { "LeftWheel " + Class(ActiveEntityClasses.CoreDeviceMotor), "Camera " + Class(ActiveEntityClasses.CoreDeviceImageSource),
				"Arm/Shoulder " + Class(ActiveEntityClasses.CoreDeviceServoMotor), "Arm/Elbow " + Class(ActiveEntityClasses.CoreDeviceServoMotor),
				"Arm/Piston " + Class(ActiveEntityClasses.CoreDeviceActuatingCylinder) }, Recursive);
			Assert.Equal(Recursive.GetRange(0, 2), Own);
			// Variables are numbered per device type in list order: Arm/Shoulder is listed before
			// Arm/Elbow, so it gets servo 0 and Elbow servo 1, though Elbow was named first.
			Assert.Contains("ModaCPP::RobotPHX *robot=connection->QueryRobotPHX(\"/Rover\");", CPP);
			Assert.Contains("ModaCPP::DeviceCamera * pDeviceCamera0= robot->QueryCoreDeviceCamera(\"Camera\");", CPP);
			Assert.Contains("ModaCPP::DeviceServoMotor * pDeviceServoMotor1= robot->QueryCoreDeviceServoMotor(\"Arm/Elbow\");", CPP);
			Assert.Contains("Moda::DeviceServoMotor ^ pDeviceServoMotor0= robot->QueryCoreDeviceServoMotor(\"Arm/Shoulder\");", CPPCLI);
			Assert.Contains("Moda.DeviceCamera DeviceCamera0= robot.QueryCoreDeviceCamera(\"Camera\");", CS);
		}

		/// <summary>
		/// The C# code of each kind of device compiles against the Moda library.
		/// </summary>
		[Fact]
		public void TheCSharpCodeNamesTheTypeAndQueryOfEachClass()
		{
			string CS = null;
			S.Do(() =>
			{
				Connect("localhost");
				Get<ComboBox>("comboBoxPHXS").SelectedItem = "/Walker";
				Select("Gyro", "Radio", "Brain");
				CS = Code("tabPageCS");
			});
			Assert.Contains("Moda.DeviceAccelGyro DeviceAccelGyro0= robot.QueryDeviceAccelGyro(\"Gyro\");", CS);
			Assert.Contains("Moda.DeviceEmitterReceiver DeviceEmitterReceiver0= robot.QueryDeviceEmitterReceiver(\"Radio\");", CS);
			// A device class with no dedicated type uses the base type and the generic query. The
			// generated code is wrapped in a Main method and compiled against the assemblies of
			// Moda.Connection and ActiveEntityClasses, with no errors allowed.
			Assert.Contains("Moda.Device Device0= robot.QueryDevice<Moda.Device>(\"Brain\");", CS);
			CompilerParameters p = new CompilerParameters(new[] { "System.dll", typeof(Moda.Connection).Assembly.Location, typeof(ActiveEntityClasses).Assembly.Location });
			CompilerResults r = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(p, "class P { static void Main() {\n" + CS + "\n} }");
			Assert.Empty(r.Errors);
		}

		[Fact]
		public void AWrongAddressSaysThatItCannotConnect()
		{
			string Shown = null;
			bool Enabled = true;
			S.Do(() =>
			{
				S.WhenDialog(d =>
				{
					// The message is read from a private msgbox_text field of whatever dialog type
					// appears.
					Shown = (string)d.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d);
					d.Close();
				});
				Connect("nohost.invalid");
				// A failed connection leaves the devices group disabled.
				Enabled = Get<GroupBox>("groupBoxDevices").Enabled;
			});
			Assert.Equal("Unable to connect to nohost.invalid", Shown);
			Assert.False(Enabled);
		}
	}
}
