using System;
using System.Collections;
using System.IO;

using Win32Calls;

namespace CybeBex
{
	/// <summary>
	/// The servo motor that a channel of the controller drives; empty when it drives none.
	/// </summary>
	public class ServoMapping
	{
		public string DeviceFullName = "";
		public string DeviceGuid = "";
		public bool IsEmpty = true;
	}

	/// <summary>
	/// The settings of the SXW24 controller, an INI file with one section [SXW24]: the MODA device
	/// name (DeviceMountName), the number of channels (NbServos, 24 when missing) and, for each
	/// channel n stored, the servo motor that it drives (ServonnName and ServonnGuid, empty for none).
	/// </summary>
	public class SXWInitFile
	{
		const string Section = "SXW24";
		string FilePath;
		string DeviceMountName = "";
		int NbServos;
		ArrayList Mappings = new ArrayList();

		/// <summary>
		/// Reads the file; a missing file gives no name, 24 channels and no mapping.
		/// </summary>
		public SXWInitFile(string FilePath)
		{
			this.FilePath = FilePath;
			string Value = "";
			Registry.GetPrivateProfileStringW(Section, "DeviceMountName", "", ref DeviceMountName, FilePath);
			Registry.GetPrivateProfileStringW(Section, "NbServos", "24", ref Value, FilePath);
			NbServos = int.Parse(Value);
			for (int i = 0; i < NbServos; i++)
			{
				ServoMapping Mapping = new ServoMapping();
				Registry.GetPrivateProfileStringW(Section, Key(i, "Name"), null, ref Mapping.DeviceFullName, FilePath);
				if (Mapping.DeviceFullName == null)
					break;
				Registry.GetPrivateProfileStringW(Section, Key(i, "Guid"), "", ref Mapping.DeviceGuid, FilePath);
				Mapping.IsEmpty = (Mapping.DeviceFullName == "");
				Mappings.Add(Mapping);
			}
		}

		/// <summary>
		/// The key of that field of channel i in the file, as Servo00Name.
		/// </summary>
		static string Key(int i, string Field)
		{
			return "Servo" + i.ToString("D2") + Field;
		}

		public string GetDeviceMountName()
		{
			return DeviceMountName;
		}

		public void SetDeviceMountName(string Name)
		{
			DeviceMountName = Name;
		}

		public int GetNbServos()
		{
			return NbServos;
		}

		/// <summary>
		/// The mappings of the channels from the first, as the file holds them: the list itself,
		/// which Save writes.
		/// </summary>
		public ArrayList GetMappingArray()
		{
			return Mappings;
		}

		public void Save()
		{
			using (StreamWriter writer = new StreamWriter(FilePath))
			{
				writer.WriteLine("[" + Section + "]");
				writer.WriteLine("DeviceMountName=" + DeviceMountName);
				writer.WriteLine("NbServos=" + NbServos);
				for (int i = 0; i < Mappings.Count; i++)
				{
					ServoMapping Mapping = (ServoMapping)Mappings[i];
					writer.WriteLine(Key(i, "Name") + "=" + Mapping.DeviceFullName);
					writer.WriteLine(Key(i, "Guid") + "=" + Mapping.DeviceGuid);
				}
			}
		}
	}
}
