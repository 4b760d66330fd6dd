/*
 * Tests the robot-compatibility configurable plug-in as a robot editor would use it. Each test
 * builds a robot, writes a mapping INI file in the studio root, loads a new plug-in instance with
 * both, and answers the channel dialog that choosing the first category opens. The combo boxes are
 * recorded before the answer runs, so a test checks what was preselected as well as what OK wrote
 * to the file or Cancel left alone.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belrivel.CommonsManaged;
using Belrivel.Devices;
using Belrivel.PluginAutoSettings;
using Xunit;

namespace Belrivel.Tests
{
	/// <summary>
	/// The SXW24 compatibility plug-in (BelreNo) as the studio loads it from Compatibility, handed a
	/// robot and a mapping file as the robot editor would.
	/// </summary>
	[Collection("Studio")]
	public class CompatibilityTests
	{
		readonly Studio S = Studio.Instance;

		/// <summary>
		/// A robot with a motor and these servo motors.
		/// </summary>
		static BelrivelPHX.PHX NewRobot(params string[] Servos)
		{
			BelrivelPHX.PHX Robot = new BelrivelPHX.PHX();
			// Every robot starts with a plain motor, which the channel lists must leave out: only
			// the servos are offered.
			Robot.AddDevice(new Device("/robot/wheel", ActiveEntityClasses.CoreDeviceMotor));
			foreach (string Name in Servos)
				Robot.AddDevice(new Device(Name, ActiveEntityClasses.CoreDeviceServoMotor));
			return Robot;
		}

		static string GuidOf(BelrivelPHX.PHX Robot, string Name)
		{
			foreach (Device d in Robot.GetDevices())
			{
				if (d.GetFullName() == Name)
					return d.GetGuid();
			}
			return null;
		}

		string NewFile(string Text)
		{
			// A random name per call keeps tests apart; with null text nothing is written and the
			// file does not exist.
			string f = Path.Combine(S.Root, Guid.NewGuid().ToString("N") + ".ini");
			if (Text != null)
				File.WriteAllText(f, Text);
			return f;
		}

		/// <summary>
		/// Chooses the plug-in's category; Rows gets each channel's selected motor ("" for none,
		/// "missing" when shown in red) and Answer then works the dialog. Returns what the plug-in does.
		/// </summary>
		bool Open(BelrivelPHX.PHX Robot, string File, ArrayList Rows, Action<Form, ComboBox[]> Answer)
		{
			Belrivel.Loader.Plugin p = Belrivel.Loader.Loader.QueryPlugin(STDClasses.ClassConfigurablePlugin, STDClasses.ClassServiceConfigurablePluginRobotCompatibility);
			AutoSettings Plugin = (AutoSettings)p.CreateInstance(0);
			Plugin.LoadInfo = new PluginAutoSettingsLoadInfo { AssemblyFilePath = p.GetAssemblyFilePath(), PHXParent = Robot, ConfigurationFile = File };
			bool Result = false;
			S.Do(() =>
			{
				// Set up before ChooseCategory opens the dialog; rows are taken before Answer
				// changes anything, so they show the state the dialog opened with.
				S.WhenDialog(d =>
				{
					ComboBox[] Combos = (ComboBox[])Studio.Find<ComboBox>(d).ToArray(typeof(ComboBox));
					foreach (ComboBox c in Combos)
						Rows.Add(c.SelectedItem != null ? c.SelectedItem.ToString() : c.ForeColor.ToArgb() == Color.Red.ToArgb() ? "missing" : "");
					Answer(d, Combos);
				});
				Plugin.OnLoad();
				// The result of choosing the first category is what Open returns: true after OK
				// and false after Cancel in these tests.
				Result = Plugin.ChooseCategory((AutoSettingsCategory)Plugin.GetCategories()[0], new AutoSettingsCategoryStartupParameters());
			});
			return Result;
		}

		[Fact]
		public void ChannelsPreselectTheServoMotorsAndOkWritesTheMappingThatANewStartSelectsAgain()
		{
			// Servos are added out of name order, yet the offered items and the default
			// preselection are sorted: channels 0 to 2 get s1, s2 and s3, and the other five of
			// the 8 stay empty.
			BelrivelPHX.PHX Robot = NewRobot("/robot/s2", "/robot/s3", "/robot/s1");
			string File = NewFile("[SXW24]\nDeviceMountName=ctrl\nNbServos=8\n");
			ArrayList Rows = new ArrayList();
			string Name = null;
			bool OkEnabled = false;
			ArrayList Offered = new ArrayList();
			Assert.True(Open(Robot, File, Rows, (d, Combos) =>
			{
				Name = ((TextBox)Studio.Find<TextBox>(d)[0]).Text;
				OkEnabled = ((Button)d.AcceptButton).Enabled;
				foreach (object i in Combos[0].Items)
					Offered.Add(i.ToString());
				// Item 2 of the sorted list is s3, so channel 0 becomes s3, channel 1 keeps s2 and
				// channel 2 is cleared, which gives empty Name and Guid lines.
				Combos[0].SelectedIndex = 2;
				Combos[2].SelectedIndex = -1;
				((TextBox)Studio.Find<TextBox>(d)[0]).Text = "sxw";
				((Button)d.AcceptButton).PerformClick();
			}));

			Assert.Equal("ctrl", Name);
			Assert.True(OkEnabled);
			Assert.Equal(new[] { "/robot/s1", "/robot/s2", "/robot/s3" }, Offered.ToArray());
			Assert.Equal(new[] { "/robot/s1", "/robot/s2", "/robot/s3", "", "", "", "", "" }, Rows.ToArray());
			string[] Lines = System.IO.File.ReadAllLines(File);
			Assert.Equal(new[] { "[SXW24]", "DeviceMountName=sxw", "NbServos=8", "Servo00Name=/robot/s3", "Servo00Guid=" + GuidOf(Robot, "/robot/s3"), "Servo01Name=/robot/s2", "Servo01Guid=" + GuidOf(Robot, "/robot/s2"), "Servo02Name=", "Servo02Guid=" }, new ArraySegment<string>(Lines, 0, 9));
			// Three header lines plus a Name and a Guid line for each of the 8 channels make 19
			// lines.
			Assert.Equal(3 + 2 * 8, Lines.Length);

			Rows.Clear();
			// On reopening, the stored mapping, not the sorted default, is what is preselected.
			Assert.False(Open(Robot, File, Rows, (d, Combos) => ((Button)d.CancelButton).PerformClick()));
			Assert.Equal(new[] { "/robot/s3", "/robot/s2", "", "", "", "", "", "" }, Rows.ToArray());
		}

		[Fact]
		public void AStoredMotorIsSelectedByNameAMissingOneIsShownAndChannelsPastTheStoredOnesAreCleared()
		{
			BelrivelPHX.PHX Robot = NewRobot("/robot/s1", "/robot/s2", "/robot/s3");
			// The stored GUID of s2 matches no device, yet channel 0 still selects s2 by name and
			// OK writes the device's real GUID; the unknown name is shown red and written back
			// empty, as are the channels past the stored ones.
			string File = NewFile("[SXW24]\nDeviceMountName=ctrl\nNbServos=4\nServo00Name=/robot/s2\nServo00Guid=old\nServo01Name=/robot/gone\nServo01Guid=x\n");
			ArrayList Rows = new ArrayList();
			Assert.True(Open(Robot, File, Rows, (d, Combos) => ((Button)d.AcceptButton).PerformClick()));

			Assert.Equal(new[] { "/robot/s2", "missing", "", "" }, Rows.ToArray());
			Assert.Equal(new[] { "[SXW24]", "DeviceMountName=ctrl", "NbServos=4", "Servo00Name=/robot/s2", "Servo00Guid=" + GuidOf(Robot, "/robot/s2"), "Servo01Name=", "Servo01Guid=", "Servo02Name=", "Servo02Guid=", "Servo03Name=", "Servo03Guid=" }, System.IO.File.ReadAllLines(File));
		}

		[Fact]
		public void WithoutAFileThereAre24ChannelsAnEmptyNameDisablesOkFromTheOpeningAndCancelWritesNothing()
		{
			// Without a file the plug-in shows 24 channels and an empty mount name, so OK starts
			// disabled and then follows the name box as it is filled and emptied.
			string File = NewFile(null);
			ArrayList Rows = new ArrayList();
			bool[] OkEnabled = new bool[3];
			Assert.False(Open(NewRobot("/robot/s1"), File, Rows, (d, Combos) =>
			{
				TextBox Name = (TextBox)Studio.Find<TextBox>(d)[0];
				OkEnabled[0] = ((Button)d.AcceptButton).Enabled;
				Name.Text = "x";
				OkEnabled[1] = ((Button)d.AcceptButton).Enabled;
				Name.Text = "";
				OkEnabled[2] = ((Button)d.AcceptButton).Enabled;
				((Button)d.CancelButton).PerformClick();
			}));

			Assert.Equal(24, Rows.Count);
			Assert.Equal("/robot/s1", Rows[0]);
			Assert.Equal(new[] { false, true, false }, OkEnabled);
			Assert.False(System.IO.File.Exists(File));
		}
	}
}
