using System;

using Belrivel.CommonsManaged;

namespace Belrivel.Devices
{
	/// <summary>
	/// A device of a robot: its full name in the robot, its class and a GUID of its own.
	/// </summary>
	public class Device
	{
		string FullName;
		ActiveEntityClasses Class;
		string Guid = System.Guid.NewGuid().ToString();

		public Device(string FullName, ActiveEntityClasses Class)
		{
			this.FullName = FullName;
			this.Class = Class;
		}

		public string GetFullName()
		{
			return FullName;
		}

		public ActiveEntityClasses GetClass()
		{
			return Class;
		}

		public string GetGuid()
		{
			return Guid;
		}
	}
}
