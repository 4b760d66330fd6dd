using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.IO;
using Win32Calls;

namespace GenericDevicesTools
{
	public delegate void ConfigChangedEventHandler(object sender, GenericDeviceIniFileConfig NewConfig);

	/// <summary>
	/// A device description: one INI file whose [plugin] section holds one key per property.
	/// Each kind adds the keys of its own properties in Serialize.
	/// </summary>
	public class GenericDeviceIniFileConfig
	{
		protected const string Section = "plugin";
		private string _FilePath;
		private string _ImageFile;
		private Image _Image;

		public GenericDeviceIniFileConfig()
		{
			_FilePath = "";
			_ImageFile = "";
			_Image = null;
			SettingsAssemblyFile = "";
			SettingsAssemblyGenericDeviceCategory = "";
			Identifier = Guid.NewGuid().ToString();
			Manufacturer = "";
			ManufacturerFamily = "";
			ManufacturerModel = "";
			Valid = true;
		}

		/// <summary>
		/// The INI file last read or written.
		/// </summary>
		public string FilePath
		{
			get { return _FilePath; }
		}

		public bool Valid { get; set; }
		public string SettingsAssemblyFile { get; set; }
		public string SettingsAssemblyGenericDeviceCategory { get; set; }
		public string Identifier { get; private set; }
		public string Manufacturer { get; set; }
		public string ManufacturerFamily { get; set; }
		public string ManufacturerModel { get; set; }

		/// <summary>
		/// Path of the device picture, empty for none.
		/// </summary>
		public string ImageFile
		{
			get { return _ImageFile; }
			set
			{
				_ImageFile = value;
				_Image = null;
			}
		}

		/// <summary>
		/// The picture that ImageFile names, or null when there is no such file.
		/// </summary>
		public Image Image
		{
			get
			{
				if (_Image == null && File.Exists(_ImageFile))
				{
					_Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(_ImageFile)));
				}
				return _Image;
			}
		}

		/// <summary>
		/// Category path that groups the devices of one family: "Manufacturer/Family".
		/// </summary>
		public string ToAutoSettingsCategoryFamilyString()
		{
			return Manufacturer + "/" + ManufacturerFamily;
		}

		/// <summary>
		/// Copies every property that Target's kind holds, and the file path.
		/// </summary>
		public void CopyTo(ref GenericDeviceIniFileConfig Target)
		{
			OrderedDictionary keys = new OrderedDictionary();
			Serialize(keys, true);
			Target.Serialize(keys, false);
			Target._FilePath = _FilePath;
			Target.Valid = Valid;
		}

		/// <summary>
		/// Reads the properties of this kind from the file; a missing key keeps the current value.
		/// </summary>
		public void FromFile(string IniFilePath)
		{
			_FilePath = IniFilePath;
			OrderedDictionary keys = new OrderedDictionary();
			Serialize(keys, true);
			foreach (string key in new ArrayList(keys.Keys))
			{
				string value = "";
				Registry.GetPrivateProfileStringW(Section, key, (string)keys[key], ref value, IniFilePath);
				keys[key] = value;
			}
			Serialize(keys, false);
		}

		public void SaveInFile(string IniFilePath)
		{
			_FilePath = IniFilePath;
			Save();
		}

		/// <summary>
		/// Writes the description to FilePath.
		/// </summary>
		public void Save()
		{
			OrderedDictionary keys = new OrderedDictionary();
			Serialize(keys, true);
			using (StreamWriter writer = new StreamWriter(_FilePath))
			{
				writer.WriteLine("[" + Section + "]");
				foreach (DictionaryEntry key in keys)
				{
					writer.WriteLine(key.Key + "=" + key.Value);
				}
			}
		}

		protected virtual void Serialize(IDictionary keys, bool bWrite)
		{
			if (bWrite)
			{
				keys["settingsassembly"] = SettingsAssemblyFile;
				keys["category"] = SettingsAssemblyGenericDeviceCategory;
				keys["identifier"] = Identifier;
				keys["manufacturer"] = Manufacturer;
				keys["family"] = ManufacturerFamily;
				keys["model"] = ManufacturerModel;
				keys["image"] = ImageFile;
			}
			else
			{
				SettingsAssemblyFile = Read(keys, "settingsassembly", SettingsAssemblyFile);
				SettingsAssemblyGenericDeviceCategory = Read(keys, "category", SettingsAssemblyGenericDeviceCategory);
				Identifier = Read(keys, "identifier", Identifier);
				Manufacturer = Read(keys, "manufacturer", Manufacturer);
				ManufacturerFamily = Read(keys, "family", ManufacturerFamily);
				ManufacturerModel = Read(keys, "model", ManufacturerModel);
				ImageFile = Read(keys, "image", ImageFile);
			}
		}

		protected static string Text(object Value)
		{
			return Convert.ToString(Value, CultureInfo.InvariantCulture);
		}

		protected static T Read<T>(IDictionary keys, string Key, T Current)
		{
			if (!keys.Contains(Key))
			{
				return Current;
			}
			string value = (string)keys[Key];
			if (typeof(T).IsEnum)
			{
				return (T)Enum.Parse(typeof(T), value);
			}
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}
}
