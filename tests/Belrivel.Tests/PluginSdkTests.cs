/*
 * Checks the plugin SDK's pieces that need no running simulation. ProcessINIFile filters device
 * description INI files by plugin assembly and category and groups them into family categories.
 * The config classes save and read back every property. Profile lookup is checked across sections
 * and case. Auto variables give their settings strings and survive hashtable serialization. The
 * overrides database is looked up by entity, GUID and variable and survives a save and load. Each
 * DeviceDescriptionsTests instance works in its own temporary folder, which Dispose deletes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belrivel.CommonsManaged;
using Belrivel.Overrides;
using Belrivel.PluginAutoSettings;
using Belrivel.PluginAutoSettings.AutoVariable;
using GenericDevicesTools;
using Xunit;

namespace Belrivel.Tests
{
	public class DeviceDescriptionsTests : IDisposable
	{
		/// <summary>
		/// A new GUID per instance keeps the folders of parallel or repeated tests apart.
		/// </summary>
		readonly string _Folder = Path.Combine(Path.GetTempPath(), "devices" + Guid.NewGuid().ToString("N"));

		public DeviceDescriptionsTests()
		{
			Directory.CreateDirectory(_Folder);
		}

		public void Dispose()
		{
			Directory.Delete(_Folder, true);
		}

		/// <summary>
		/// A minimal plugin whose only used state is LoadInfo, which tells ProcessINIFile which
		/// assembly owns the files.
		/// </summary>
		class MotorPlugin : AutoSettings
		{
			public override void OnLoad() { }
			public override ArrayList GetCategories() { return null; }
			public override bool ChooseCategory(AutoSettingsCategory Category, AutoSettingsCategoryStartupParameters Parameters) { return false; }
			public override UserControl GetSettingsUC() { return null; }
		}

		string SaveMotor(string name, string assembly, string category, string family, string model)
		{
			var c = new GenericDeviceMotorIniFileConfig { SettingsAssemblyFile = assembly, SettingsAssemblyGenericDeviceCategory = category, Manufacturer = "Acme", ManufacturerFamily = family, ManufacturerModel = model };
			string file = Path.Combine(_Folder, name + ".ini");
			c.SaveInFile(file);
			return file;
		}

		[Fact]
		public void OnlyThePluginsOwnFilesOfTheRequestedCategoryAreTakenAndGroupedByFamily()
		{
			// The assembly is given as a full path, while the files name only the file, and m2
			// names it in another case.
			var plugin = new MotorPlugin { LoadInfo = new PluginAutoSettingsLoadInfo { AssemblyFilePath = "/plugins/GenericMotorDevice.dll" } };
			var files = new[] {
				SaveMotor("m1", "GenericMotorDevice.dll", "genericmotor", "M", "M1"),
				SaveMotor("m2", "genericmotordevice.dll", "genericmotor", "M", "M2"),
				SaveMotor("k1", "GenericMotorDevice.dll", "genericmotor", "K", "K1"),
				SaveMotor("other", "GenericServoDevice.dll", "genericmotor", "M", "X"),
				SaveMotor("servo", "GenericMotorDevice.dll", "genericservomotor", "M", "Y") };
			var devices = new ArrayList();
			var categories = new ArrayList();
			foreach (string file in files)
			{
				// Each call adds the file only if its assembly matches the plugin and its category
				// matches "genericmotor". The "other" and "servo" files fail that test, leaving
				// m1, m2 and k1.
				ConfigManagement.ProcessINIFile<GenericDeviceMotorIniFileConfig>(file, plugin, ref devices, ref categories, ActiveEntityClasses.CoreDeviceMotor, "Motor device", "genericmotor");
			}

			Assert.Equal(3, devices.Count);
			// The families M and K give two categories, and M comes first because it is met first.
			Assert.Equal(2, categories.Count);
			var family = (CoreDeviceAutoSettingsCategory)categories[0];
			Assert.Equal("Motor device", family.Name);
			Assert.Equal("Acme M series", family.Description);
			Assert.Equal(((GenericDeviceIniFileConfig)devices[0]).ToAutoSettingsCategoryFamilyString(), family.Categories);
			Assert.Equal(ActiveEntityClasses.CoreDeviceMotor, family.AttacheableBits);

			var changed = new GenericDeviceMotorIniFileConfig();
			changed.FromFile(files[0]);
			changed.ManufacturerModel = "M1b";
			changed.Save();
			// The path is passed lowercased, so the reload must find devices[0] whatever the case,
			// replace only that entry and leave devices[1] alone.
			ConfigManagement.ReloadFile(ref devices, files[0].ToLower());
			Assert.Equal("M1b", ((GenericDeviceMotorIniFileConfig)devices[0]).ManufacturerModel);
			Assert.Equal("M2", ((GenericDeviceMotorIniFileConfig)devices[1]).ManufacturerModel);
		}

		T SavedAndRead<T>(T config) where T : GenericDeviceIniFileConfig, new()
		{
			config.SettingsAssemblyFile = "Device.dll";
			config.SettingsAssemblyGenericDeviceCategory = "category";
			config.Manufacturer = "Acme";
			config.ManufacturerFamily = "F";
			config.ManufacturerModel = "F1";
			config.SaveInFile(Path.Combine(_Folder, typeof(T).Name + ".ini"));
			var read = new T();
			// FilePath was set by SaveInFile, so it points at the file just written.
			read.FromFile(config.FilePath);
			foreach (var property in typeof(T).GetProperties())
			{
				if (property.PropertyType != typeof(Image) && property.PropertyType != typeof(GenericDeviceGyroAxis))
				{
					Assert.Equal(property.GetValue(config), property.GetValue(read));
				}
			}
			return read;
		}

		[Fact]
		public void ADescriptionSavedAndReadBackKeepsEveryPropertyOfItsKind()
		{
			string picture = Path.Combine(_Folder, "motor.png");
			new Bitmap(4, 3).Save(picture);
			var motor = SavedAndRead(new GenericDeviceMotorIniFileConfig { ImageFile = picture, MaxRotationalSpeed = 120.5, Reduction = 30, OdometerCounter = 512, MaxTorque = 1.5, MaxAcceleration = 7, OdoSigned = true, OdometerEnabled = true, OdometerLocation = EntityLocations.BeforeGearBox, MaxTorqueLocation = EntityLocations.UnknowLocation });
			// Image is loaded from ImageFile, so its width equals that of the 4×3 bitmap saved
			// above.
			Assert.Equal(4, motor.Image.Width);
			// A servo description with no ImageFile reads back with a null Image.
			Assert.Null(SavedAndRead(new GenericDeviceServoMotorIniFileConfig { ContinuousRotationEnabled = true, MaintainsAbsoluteAngle = true }).Image);
			SavedAndRead(new GenericDeviceDistanceIniFileConfig { Length = 0.8 });
			SavedAndRead(new GenericDeviceEmitterReceiverIniFileConfig { LimitRangeToZoneLength = true });
			SavedAndRead(new GenericDeviceEmitterReceiverWithIPAddrIniFileConfig { LimitRangeToZoneLength = true, Norm = EmitterReceiverNorms._Bluetooth, NetworkName = "net", IPAddr = "10.0.0.2" });

			var gyro = new GenericDeviceGyroIniFileConfig { GravityEnabled = true };
			gyro.AxisXSettings.LinearRange = 2;
			gyro.AxisYSettings.AngularRange = 3;
			gyro.AxisZSettings.LinearRange = 4;
			var read = SavedAndRead(gyro);
			// Each axis must keep its own linear and angular ranges, and the fields left unset
			// read back as 0.
			Assert.Equal(new[] { 2.0, 0, 0, 3, 4, 0 }, new[] { read.AxisXSettings.LinearRange, read.AxisXSettings.AngularRange, read.AxisYSettings.LinearRange, read.AxisYSettings.AngularRange, read.AxisZSettings.LinearRange, read.AxisZSettings.AngularRange });

			GenericDeviceIniFileConfig copy = new GenericDeviceMotorIniFileConfig();
			// CopyTo takes a reference typed as the base class and still carries motor-only fields
			// such as MaxRotationalSpeed.
			motor.CopyTo(ref copy);
			Assert.Equal(motor.FilePath, copy.FilePath);
			Assert.Equal(120.5, ((GenericDeviceMotorIniFileConfig)copy).MaxRotationalSpeed);
		}

		[Fact]
		public void AProfileValueIsFoundOnlyInItsSectionWhateverTheCase()
		{
			string file = Path.Combine(_Folder, "profile.ini");
			// The key appears first in another section, then after a comment line with spaces
			// around the key and the value, and the section is written in a different case.
			File.WriteAllText(file, "[other]\nsettingsassembly=wrong.dll\n[PLUGIN]\n; a comment\n SettingsAssembly = right.dll \n");
			string value = "";
			// The value from the right section is returned without its surrounding spaces.
			Win32Calls.Registry.GetPrivateProfileStringW("plugin", "settingsassembly", "none", ref value, file);
			Assert.Equal("right.dll", value);
			Win32Calls.Registry.GetPrivateProfileStringW("plugin", "category", "none", ref value, file);
			Assert.Equal("none", value);
			// A missing file also yields the default instead of failing.
			Win32Calls.Registry.GetPrivateProfileStringW("plugin", "settingsassembly", "none", ref value, file + ".missing");
			Assert.Equal("none", value);
		}
	}

	public class AutoVariablesTests
	{
		[Fact]
		public void ATcpPortGivesItsSettingsStringAndSurvivesSerialization()
		{
			var port = (RequiredTCPPort)RequiredVariable.CreateFromType(RequieredVariableTypes.TCPPort);
			port.Name = "server";
			// A new TCP port variable holds 50000, written as "$$name=value".
			Assert.Equal("$$server=50000", port.ToSettingsString());
			Assert.True(port.ValueFromString("8080"));
			Assert.False(port.ValueFromString("80x"));
			Assert.Equal("8080", port.ValueToString());

			var hash = new Hashtable();
			port.Serialize(hash, true);
			// CreateFromHash rebuilds the right subclass from the type stored in the hash.
			RequiredVariable read = RequiredVariable.CreateFromHash(hash);
			Assert.Equal(RequieredVariableTypes.TCPPort, read.Type);
			Assert.Equal("$$server=8080", read.ToSettingsString());
		}

		[Fact]
		public void TextAndCheckBoxVariablesGiveTheirSettingsStringsAndSurviveSerialization()
		{
			var text = (AutoVarialeSimpleText)AutoVariables.CreateFromType(AutoVariables.TypeSimpleText);
			text.Name = "Network Name";
			text.Identifier = "networkname";
			text.Text = "net1";
			((Belrivel.Controls.TextBox)text.Control).SetText("net2");
			Assert.Equal("networkname=net2", text.ToSettingsString());

			var check = (AutoVarialeCheckbox)AutoVariables.CreateFromType(AutoVariables.TypeCheckbox);
			check.Name = "Limit range";
			check.Checked = true;
			check.Active = false;
			// A checked box gives 1 and is keyed by its Name. Active being false does not stop the
			// string.
			Assert.Equal("Limit range=1", check.ToSettingsString());
			// An unknown type name gives null.
			Assert.Null(AutoVariables.CreateFromType("slider"));

			foreach (AutoVariable variable in new AutoVariable[] { text, check })
			{
				var hash = new Hashtable();
				variable.Serialize(hash, true);
				AutoVariable read = AutoVariables.CreateFromHash(hash, true);
				Assert.Equal(variable.GetType(), read.GetType());
				Assert.Equal(variable.ToSettingsString(), read.ToSettingsString());
				Assert.Equal(variable.Active, read.Active);
			}
		}
	}

	public class OverridesTests
	{
		[Fact]
		public void RecordsAreFoundByGuidEntityAndVariableAndSurviveSerialization()
		{
			var networkName = (AutoVarialeSimpleText)AutoVariables.CreateFromType(AutoVariables.TypeSimpleText);
			networkName.Name = "Network Name";
			networkName.Text = "net1";
			var variableHash = new Hashtable();
			networkName.Serialize(variableHash, true);

			// An override whose hash has no type comes first; it has no auto variable.
			var record = new RecordGUIDItem("guid-1", "robot/arm", null);
			// The first override has an empty hash and the second carries the serialized text
			// variable, so Variables[1] is the one with an auto variable.
			record.AddVariable(new PHXSafePropertiesVariableOverride("robot/arm", "guid-1", new Hashtable()));
			record.AddVariable(new PHXSafePropertiesVariableOverride("robot/arm", "guid-1", variableHash));
			var variable = (RecordVariable)record.Variables[1];
			variable.Active = true;
			var db = new OverridesDatabase();
			db.AddRecordGUID(record);
			db.AddRecordGUID(new RecordGUIDItem("guid-2", "robot/arm", null));
			db.AddRecordGUID(new RecordGUIDItem("guid-3", "robot/leg", null));

			// Records are grouped by entity path, so three records on two paths give two entities.
			Assert.Equal(2, db.Entities.Count);
			Assert.Equal(2, db.QueryEntity("robot/arm").RecordsGUIDS.Count);
			Assert.Same(record, db.QueryRecordGUID("robot/arm", "guid-1"));
			// GUID lookup is scoped to the entity, so guid-1 is not found under robot/leg.
			Assert.Null(db.QueryRecordGUID("robot/leg", "guid-1"));
			Assert.Same(variable, db.QueryVariable(variable));

			var saved = new Hashtable();
			db.Serialize(saved, true);
			var read = new OverridesDatabase();
			// Serialize with false reads the hashtable back instead of writing it.
			read.Serialize(saved, false);
			Assert.Equal(2, read.Entities.Count);
			RecordVariable readVariable = read.QueryRecordGUID("robot/arm", "guid-1").QueryVariable("Network Name");
			Assert.True(readVariable.Active);
			// The override without an auto variable keeps Active false after reloading.
			Assert.False(((RecordVariable)read.QueryRecordGUID("robot/arm", "guid-1").Variables[0]).Active);
			Assert.Equal("Network Name=net1", readVariable.VariableAsAutoVariable.ToSettingsString());
			Assert.NotNull(read.QueryRecordGUID("robot/leg", "guid-3"));
		}
	}
}
