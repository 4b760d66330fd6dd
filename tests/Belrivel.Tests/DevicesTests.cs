/*
 * Tests the generic device plug-ins: each is loaded from the loader as a new instance, a category
 * and item are chosen, and the tests read the models listed, the overrides raised and the settings
 * strings built. Other tests create device files through the new-item wizard, save default
 * settings, round-trip a choice through Serialize, and open devices from the devices settings
 * command. Device files live in the shared install folders, so what one load writes is seen by
 * later loads.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Belrivel.PluginAutoSettings;
using Belrivel.Static;
using GenericDevicesTools;
using Xunit;

namespace Belrivel.Tests
{
	/// <summary>
	/// The device plug-ins and the device wizard, from the studio's install tree (see Studio), with
	/// the devices of Acme that it describes.
	/// </summary>
	[Collection("Studio")]
	public class DevicesTests
	{
		readonly Studio S = Studio.Instance;

		/// <summary>
		/// A new instance of the plug-in in that file, loaded as the studio loads it; its overrides
		/// go to Overrides.
		/// </summary>
		AutoSettingsWithCategoryItems Load(string Dll, Hashtable Overrides = null)
		{
			// Both services are searched and the first plug-in whose assembly file name matches is
			// used; when none matches, an exception names the file.
			foreach (string Service in new[] { "device", "externalplugindevice" })
			{
				foreach (Belrivel.Loader.Plugin p in Belrivel.Loader.Loader.QueryPlugins("configurable-plugin", Service))
				{
					if (Path.GetFileName(p.GetAssemblyFilePath()) != Dll)
						continue;
					AutoSettingsWithCategoryItems Plugin = (AutoSettingsWithCategoryItems)p.CreateInstance(0);
					Plugin.LoadInfo = new PluginAutoSettingsLoadInfo();
					Plugin.LoadInfo.AssemblyFilePath = p.GetAssemblyFilePath();
					if (Overrides != null)
						Plugin.EventOverrideVariable += (Name, Value, Type) => Overrides[Name] = Value;
					S.Do(() => Plugin.OnLoad());
					return Plugin;
				}
			}
			throw new Exception(Dll + " is not loaded");
		}

		/// <summary>
		/// Returns the first category whose Categories path equals the text after choosing it, or
		/// null, choosing nothing, when none matches.
		/// </summary>
		static AutoSettingsCategory Choose(AutoSettings Plugin, string Categories)
		{
			foreach (AutoSettingsCategory c in Plugin.GetCategories())
			{
				if (c.Categories == Categories)
				{
					Plugin.ChooseCategory(c, new AutoSettingsCategoryStartupParameters());
					return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Sorted models joined by spaces: items A and B give "A B", and a category with no items
		/// gives an empty string.
		/// </summary>
		static string Models(AutoSettingsWithCategoryItems Plugin)
		{
			ArrayList Names = new ArrayList();
			foreach (GenericDeviceIniFileConfig c in Plugin.GetCategoryItems())
				Names.Add(c.ManufacturerModel);
			Names.Sort();
			return string.Join(" ", (string[])Names.ToArray(typeof(string)));
		}

		static GenericDeviceIniFileConfig Item(AutoSettingsWithCategoryItems Plugin, string Model)
		{
			foreach (GenericDeviceIniFileConfig c in Plugin.GetCategoryItems())
			{
				if (c.ManufacturerModel == Model)
					return c;
			}
			return null;
		}

		static T Field<T>(object Control, string Name)
		{
			return (T)Control.GetType().GetField(Name).GetValue(Control);
		}

		/// <summary>
		/// Whether one category of the plug-in lists that model.
		/// </summary>
		static bool Lists(AutoSettingsWithCategoryItems Plugin, string Model)
		{
			foreach (AutoSettingsCategory c in Plugin.GetCategories())
			{
				// Item searches the chosen category only, so each one is chosen in turn; the
				// plug-in is left on the category where the model was found, or on the last one.
				Plugin.ChooseCategory(c, new AutoSettingsCategoryStartupParameters());
				if (Item(Plugin, Model) != null)
					return true;
			}
			return false;
		}

		[Fact]
		public void EachWizardCategoryWritesItsDeviceWhichItsPluginListsAtOnceAndAfterANewLoad()
		{
			// Loaded before the wizard runs, so the test can check that an instance loaded earlier
			// also lists the new devices.
			string[] Core = { "GenericMotorDevice.dll", "GenericServoDevice.dll", "GenericDistanceDevice.dll" };
			Hashtable Loaded = new Hashtable();
			foreach (string Dll in Core)
				Loaded[Dll] = Load(Dll);

			string[][] Kinds =
			{
				new[] { "Device/Core", "Motor", "GenericMotorDevice.dll" },
				new[] { "Device/Core", "ServoMotor", "GenericServoDevice.dll" },
				new[] { "Device/Core", "Distance sensor", "GenericDistanceDevice.dll" },
				new[] { "Device/Plugins", "Radio emiter/receiver", "GenericEmitterReceiverDevice.dll" },
				new[] { "Device/Plugins", "IR emiter/receiver", "GenericEmitterReceiverDevice.dll" },
				new[] { "Device/Plugins", "Gyrometer/Gyroscope/Accelerometer", "GenericGyro.dll" },
			};
			foreach (string[] Kind in Kinds)
			{
				string Name = "W" + Guid.NewGuid().ToString("N");
				// The first two boxes come back as the category Wizard/F checked at the end and
				// the third as the model, a random name, so listing it proves the new file was
				// read.
				S.NewFromWizard(Kind[0], Kind[1], Name, "", false, d =>
				{
					ArrayList Texts = Studio.Find<TextBox>(d);
					((TextBox)Texts[0]).Text = "Wizard";
					((TextBox)Texts[1]).Text = "F";
					((TextBox)Texts[2]).Text = Name;
					((Button)d.AcceptButton).PerformClick();
				});
				// The file is named after the plug-in assembly and the model, in the core or
				// plug-ins devices folder by wizard category: a Motor gives
				// GenericMotorDevice.dll- followed by the model and .ini in the core folder.
				string File = Path.Combine(Kind[0] == "Device/Core" ? Folders.DevicesCoreFolder : Folders.DevicesPluginsFolder, Kind[2] + "-" + Name + ".ini");
				Assert.Contains("model=" + Name, System.IO.File.ReadAllText(File));
				if (Kind[2] != "GenericGyro.dll")
				{
					AutoSettingsWithCategoryItems Plugin = Load(Kind[2]);
					S.Do(() => Assert.True(Lists(Plugin, Name), Kind[1]));
				}
				// A plug-in loaded before lists it too.
				if (Loaded.Contains(Kind[2]))
					S.Do(() => Assert.True(Lists((AutoSettingsWithCategoryItems)Loaded[Kind[2]], Name), Kind[1]));
			}

			// A new start scans the folder again.
			foreach (string Dll in Core)
			{
				AutoSettingsWithCategoryItems Plugin = Load(Dll);
				// Clearing the private static _CategoriesCache makes the next Load scan the folder
				// as a new start would. The three core kinds each wrote one Wizard/F device, so
				// each plug-in has exactly that one Wizard category.
				Plugin.GetType().GetField("_CategoriesCache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
				Plugin = Load(Dll);
				S.Do(() => Assert.Equal(new[] { "Wizard/F" }, Array.FindAll(Array.ConvertAll(Plugin.GetCategories().ToArray(), c => ((AutoSettingsCategory)c).Categories), c => c.StartsWith("Wizard"))));
			}
		}

		[Fact]
		public void CoreDevicePluginsGroupByFamilyAndPushTheChosenModelsOverrides()
		{
			// One table collects the overrides of all three plug-ins; their keys differ, so each
			// assertion reads the last value its plug-in pushed.
			Hashtable Overrides = new Hashtable();
			AutoSettingsWithCategoryItems Motor = Load("GenericMotorDevice.dll", Overrides);
			AutoSettingsWithCategoryItems Distance = Load("GenericDistanceDevice.dll", Overrides);
			AutoSettingsWithCategoryItems Servo = Load("GenericServoDevice.dll", Overrides);
			S.Do(() =>
			{
				Assert.Equal("Acme M1 series", Choose(Motor, "Acme/M1").Description);
				Assert.Equal("A B", Models(Motor));
				ComboBox Model = (ComboBox)Motor.GetSettingsUC().Controls["Model"];
				// Selecting a model in the Model combo box pushes that model's values at once: A
				// gives 100, then B replaces it with 200.
				Model.SelectedIndex = Model.FindStringExact("A");
				Assert.Equal(100.0, Overrides["motor.maxrotationalspeed"]);
				Model.SelectedIndex = Model.FindStringExact("B");
				Assert.Equal(200.0, Overrides["motor.maxrotationalspeed"]);
				Assert.Equal(true, Overrides["motor.odolocation"]);
				Choose(Motor, "Acme/M2");
				Assert.Equal("C", Models(Motor));

				Choose(Distance, "Acme/D1");
				Assert.Equal(1.5, Overrides["distance.customdetectionlength"]);
				Assert.Equal(true, Overrides["distance.usecustomdetectionlength"]);

				Choose(Servo, "Acme/S1");
				Assert.Equal(90.0, Overrides["motor.maxspeed"]);
				Assert.Equal(2.0, Overrides["motor.maxtorque"]);
				Assert.Equal(-65535, Overrides["motor.minindex"]);
				Assert.Equal(true, Overrides["motor.continuousrotation"]);
				Field<NumericUpDown>(Servo.GetSettingsUC(), "MaxSpeed").Value = 45;
				Assert.Equal(45.0, Overrides["motor.maxspeed"]);
			});
		}

		[Fact]
		public void EmitterReceiverPluginGivesTheSettingsAndOverridesOfTheChosenDevice()
		{
			AutoSettingsWithCategoryItems Plugin = Load("GenericEmitterReceiverDevice.dll");
			Assert.Equal("Radio Emitters/Receivers", Choose(Plugin, "emitterreceiverradio").Name);
			Plugin.ChooseCategoryItem(Item(Plugin, "R"));
			// The settings string joins the identifier=value pairs of the overrides list with
			// semicolons, in list order.
			Assert.Equal("networkname=net;ipaddr=10.0.0.7;limitrange=1", Plugin.GetSettingsString());
			ArrayList Overrides = Plugin.GetAutoVariablesOverrides();
			Assert.Equal("networkname=net", ((Belrivel.PluginAutoSettings.AutoVariable.AutoVariable)Overrides[0]).ToSettingsString());
			Assert.Equal("ipaddr=10.0.0.7", ((Belrivel.PluginAutoSettings.AutoVariable.AutoVariable)Overrides[1]).ToSettingsString());
			Assert.Equal("limitrange=1", ((Belrivel.PluginAutoSettings.AutoVariable.AutoVariable)Overrides[2]).ToSettingsString());

			// New defaults from the settings' link are what its OK keeps.
			string File = Item(Plugin, "R").FilePath, Saved = System.IO.File.ReadAllText(File);
			// The item's file text is kept and written back in finally, since the dialogs below
			// may change the file that later tests read.
			try
			{
				S.Do(() =>
				{
					S.WhenDialog(d =>
					{
						// Set by the settings dialog's handler before it clicks the link, ready
						// for the window the link opens; it types "changed" into that window's
						// fifth text box.
						S.WhenDialog(w =>
						{
							((TextBox)Studio.Find<TextBox>(w)[4]).Text = "changed";
							((Button)w.AcceptButton).PerformClick();
						});
						LinkLabel Link = (LinkLabel)Studio.Find<LinkLabel>(d)[0];
						// OnLinkClicked is protected, so it is invoked by reflection with the
						// first link, raising LinkClicked as a click would.
						typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Link, new object[] { new LinkLabelLinkClickedEventArgs(Link.Links[0]) });
						((Button)d.Controls.Find("OK", true)[0]).PerformClick();
					});
					Assert.True(Plugin.OpenCategoryItemSettings());
				});
				Assert.Equal("networkname=changed;ipaddr=10.0.0.7;limitrange=1", Plugin.GetSettingsString());
			}
			finally
			{
				System.IO.File.WriteAllText(File, Saved);
			}

			Choose(Plugin, "emitterreceiverlight");
			// With the light category chosen and no item yet, the settings string is empty; item L
			// then gives its own single pair.
			Assert.Equal("", Plugin.GetSettingsString());
			Plugin.ChooseCategoryItem(Item(Plugin, "L"));
			Assert.Equal("limitrange=0", Plugin.GetSettingsString());
		}

		[Fact]
		public void DefaultSettingsOpenOnTheItemAndEveryPluginListingItRereadsTheSavedFile()
		{
			Hashtable Overrides = new Hashtable();
			// Editor opens the dialog and Other only records overrides, showing that a save
			// reaches another instance that lists the same item.
			AutoSettingsWithCategoryItems Editor = Load("GenericMotorDevice.dll"), Other = Load("GenericMotorDevice.dll", Overrides);
			decimal Shown = 0;
			S.Do(() =>
			{
				Choose(Editor, "Acme/M2");
				Choose(Other, "Acme/M2");
				S.WhenDialog(d =>
				{
					NumericUpDown Speed = (NumericUpDown)Studio.Find<NumericUpDown>(d)[0];
					Shown = Speed.Value;
					Speed.Value = 321;
					((Button)d.AcceptButton).PerformClick();
				});
				Assert.True(Editor.OpenCategoryItemDefaultSettings());
			});

			// The dialog opened on model C's stored speed, 300; the file read directly, the other
			// instance and a new load all see the 321 set before OK.
			Assert.Equal(300, Shown);
			GenericDeviceMotorIniFileConfig Saved = new GenericDeviceMotorIniFileConfig();
			Saved.FromFile(Path.Combine(Folders.DevicesCoreFolder, "GenericMotorDevice.dll-C.ini"));
			Assert.Equal(321, Saved.MaxRotationalSpeed);
			Assert.Equal(321.0, Overrides["motor.maxrotationalspeed"]);
			AutoSettingsWithCategoryItems New = Load("GenericMotorDevice.dll");
			S.Do(() => Choose(New, "Acme/M2"));
			Assert.Equal(321, ((GenericDeviceMotorIniFileConfig)Item(New, "C")).MaxRotationalSpeed);
		}

		[Fact]
		public void SerializeRestoresTheChosenDeviceInANewInstance()
		{
			Hashtable Saved = new Hashtable(), Overrides = new Hashtable();
			AutoSettingsWithCategoryItems Servo = Load("GenericServoDevice.dll");
			S.Do(() =>
			{
				Choose(Servo, "Acme/S1");
				Field<NumericUpDown>(Servo.GetSettingsUC(), "MaxSpeed").Value = 45;
				// The table gets the chosen category and the changed speed; a fresh instance
				// reading it chooses the same category and pushes 45 again.
				Servo.Serialize(Saved, true);
			});
			AutoSettingsWithCategoryItems Restored = Load("GenericServoDevice.dll", Overrides);
			S.Do(() => Restored.Serialize(Saved, false));
			Assert.Equal("Acme/S1", Restored.GetLastChoosenCategory().Categories);
			Assert.Equal(45.0, Overrides["motor.maxspeed"]);

			// The external plug-in restores into the item that it is given first.
			AutoSettingsWithCategoryItems Radio = Load("GenericEmitterReceiverDevice.dll");
			Choose(Radio, "emitterreceiverradio");
			GenericDeviceEmitterReceiverWithIPAddrIniFileConfig R = (GenericDeviceEmitterReceiverWithIPAddrIniFileConfig)Item(Radio, "R");
			Radio.ChooseCategoryItem(R);
			R.NetworkName = "saved";
			Saved = new Hashtable();
			Radio.Serialize(Saved, true);

			Radio = Load("GenericEmitterReceiverDevice.dll");
			AutoSettingsCategory Category = null;
			GenericDeviceIniFileConfig Config = null;
			// QueryItemByIdentifier fills Category and Config through ref and returns true when
			// found; both are then chosen before the table is read.
			Assert.True(Radio.QueryItemByIdentifier(R.Identifier, ref Category, ref Config));
			Radio.ChooseCategory(Category, new AutoSettingsCategoryStartupParameters());
			Radio.ChooseCategoryItem(Config);
			Radio.Serialize(Saved, false);
			Assert.Equal("networkname=saved;ipaddr=10.0.0.7;limitrange=1", Radio.GetSettingsString());

			// A category with no devices leaves no device to save.
			foreach (string Dll in new[] { "GenericMotorDevice.dll", "GenericServoDevice.dll", "GenericDistanceDevice.dll" })
			{
				AutoSettingsWithCategoryItems Empty = Load(Dll);
				Saved = new Hashtable();
				S.Do(() =>
				{
					// The category is built here for a path with no device files, so no item is
					// chosen and the written table must lack the configinifile-relative key; the
					// DLL name labels a failure.
					Empty.ChooseCategory(new CoreDeviceAutoSettingsCategory(Empty, Belrivel.CommonsManaged.ActiveEntityClasses.CoreDevice, "Empty", "", "Acme/None", (System.Drawing.Image)null), new AutoSettingsCategoryStartupParameters());
					Empty.Serialize(Saved, true);
				});
				Assert.False(Saved.Contains("configinifile-relative"), Dll);
			}
		}

		[Fact]
		public void DevicesDefaultSettingsListsTheDevicesAndOpensTheChosenOnesDialog()
		{
			System.Collections.Generic.List<string> Listed = new System.Collections.Generic.List<string>();
			string Opened = null;
			// The handler reads each listed device as path/model and selects only the radio item
			// R, then sets a nested handler for the device dialog before pressing the first
			// button; the command itself is run outside Do.
			S.Do(() => S.WhenDialog(d =>
			{
				ListView List = (ListView)Studio.Find<ListView>(d)[0];
				foreach (ListViewItem i in List.Items)
				{
					Listed.Add(i.Text);
					i.Selected = i.Text == "Acme/R1/R";
				}
				S.WhenDialog(Device =>
				{
					Opened = Device.Text + ": " + ((TextBox)Studio.Find<TextBox>(Device)[4]).Text;
					Device.Close();
				});
				((Button)Studio.Find<Button>(d)[0]).PerformClick();
				d.Close();
			}));
			S.Command("CommandDevicesSettings");

			Assert.Contains("Acme/M1/A", Listed);
			Assert.Contains("Acme/S1/S", Listed);
			Assert.Contains("Acme/D1/D", Listed);
			Assert.Contains("Acme/L1/L", Listed);
			Assert.Equal("Generic radio emitter/receiver: net", Opened);
		}
	}
}
