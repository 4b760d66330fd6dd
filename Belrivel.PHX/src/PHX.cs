using System;
using System.Collections;

using Belrivel.Devices;
using Belrivel.Entities;

namespace BelrivelPHX
{
	/// <summary>
	/// A physics model: the entities of a document, each with a name unique in it, and the devices
	/// of the robot that it models.
	/// </summary>
	public class PHX
	{
		ArrayList Entities = new ArrayList();
		ArrayList Devices = new ArrayList();
		int Created;

		/// <summary>
		/// The modeler keeps no undo history in this code, so locking it holds nothing back.
		/// </summary>
		public void UndoLock()
		{
		}

		public void UndoUnlock()
		{
		}

		/// <summary>
		/// A new entity of that kind, not yet in the model; an empty name is made from its class.
		/// </summary>
		public Entity AutoCreateEntity(string Name, SupportedEntity Supported)
		{
			Entity e = (Entity)Activator.CreateInstance(Supported.Type);
			e.Name = (Name != "") ? Name : Supported.Name + (++Created);
			return e;
		}

		public void FrontalAddEntity(Entity e)
		{
			Entities.Add(e);
		}

		public void FrontalRemoveEntity(Entity e)
		{
			Entities.Remove(e);
		}

		public void AddDevice(Device d)
		{
			Devices.Add(d);
		}

		public ArrayList GetDevices()
		{
			return Devices;
		}

		/// <summary>
		/// Each entity as a table: its class, name, parent's name ("" for none), relative matrix
		/// and the entity's own data.
		/// </summary>
		public ArrayList Save()
		{
			ArrayList List = new ArrayList();
			foreach (Entity e in Entities)
			{
				Hashtable Hash = new Hashtable();
				Hash["Class"] = e.GetClass();
				Hash["Name"] = e.Name;
				Hash["Parent"] = (e.Parent != null) ? e.Parent.Name : "";
				e.Serialize(Hash, true);
				List.Add(Hash);
			}
			return List;
		}
	}
}
