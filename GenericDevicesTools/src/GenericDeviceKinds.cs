/*
 * Settings classes for device kinds. Each adds its own properties to GenericDeviceIniFileConfig
 * and moves them through one dictionary of lower-case keys in Serialize. Every override calls the
 * base first, then either stores Text(value) under its keys or assigns Read(keys, key, current
 * value). The emitter-receiver classes form a chain, each layer adding its keys to those of its
 * parent. The gyro config keeps three axis objects and serializes them under keys built from the
 * axis letter.
 */
using System.Collections;
using Belrivel.CommonsManaged;

namespace GenericDevicesTools
{
	public class GenericDeviceMotorIniFileConfig : GenericDeviceIniFileConfig
	{
		/// <summary>
		/// These defaults are set before any Serialize call, so they are the current values a read
		/// passes along.
		/// </summary>
		public GenericDeviceMotorIniFileConfig()
		{
			Reduction = 1;
			OdometerLocation = EntityLocations.AfterGearBox;
			MaxTorqueLocation = EntityLocations.AfterGearBox;
		}

		/// <summary>
		/// In RPM.
		/// </summary>
		public double MaxRotationalSpeed { get; set; }
		public double Reduction { get; set; }
		public double OdometerCounter { get; set; }
		/// <summary>
		/// In N.m.
		/// </summary>
		public double MaxTorque { get; set; }
		public double MaxAcceleration { get; set; }
		public bool OdoSigned { get; set; }
		public bool OdometerEnabled { get; set; }
		public EntityLocations OdometerLocation { get; set; }
		public EntityLocations MaxTorqueLocation { get; set; }

		/// <summary>
		/// Writes when bWrite is true and reads otherwise, always after the base class has handled
		/// its own keys.
		/// </summary>
		protected override void Serialize(IDictionary keys, bool bWrite)
		{
			base.Serialize(keys, bWrite);
			if (bWrite)
			{
				keys["maxrotationalspeed"] = Text(MaxRotationalSpeed);
				keys["reduction"] = Text(Reduction);
				keys["odometercounter"] = Text(OdometerCounter);
				keys["maxtorque"] = Text(MaxTorque);
				keys["maxacceleration"] = Text(MaxAcceleration);
				keys["odosigned"] = Text(OdoSigned);
				keys["odometerenabled"] = Text(OdometerEnabled);
				keys["odometerlocation"] = Text(OdometerLocation);
				keys["maxtorquelocation"] = Text(MaxTorqueLocation);
			}
			else
			{
				// Each Read gets the property's current value as its third argument.
				MaxRotationalSpeed = Read(keys, "maxrotationalspeed", MaxRotationalSpeed);
				Reduction = Read(keys, "reduction", Reduction);
				OdometerCounter = Read(keys, "odometercounter", OdometerCounter);
				MaxTorque = Read(keys, "maxtorque", MaxTorque);
				MaxAcceleration = Read(keys, "maxacceleration", MaxAcceleration);
				OdoSigned = Read(keys, "odosigned", OdoSigned);
				OdometerEnabled = Read(keys, "odometerenabled", OdometerEnabled);
				OdometerLocation = Read(keys, "odometerlocation", OdometerLocation);
				MaxTorqueLocation = Read(keys, "maxtorquelocation", MaxTorqueLocation);
			}
		}
	}

	public class GenericDeviceServoMotorIniFileConfig : GenericDeviceIniFileConfig
	{
		public GenericDeviceServoMotorIniFileConfig()
		{
			// Defaults come from DefaultValues rather than zero.
			MaxSpeed = Belrivel.DefaultValues.ServoRotationalSpeedDefault;
			MaxTorque = Belrivel.DefaultValues.ServoTorqueDefault;
		}

		/// <summary>
		/// In degrees per second.
		/// </summary>
		public double MaxSpeed { get; set; }
		/// <summary>
		/// In N.m.
		/// </summary>
		public double MaxTorque { get; set; }
		public bool ContinuousRotationEnabled { get; set; }
		public bool MaintainsAbsoluteAngle { get; set; }

		protected override void Serialize(IDictionary keys, bool bWrite)
		{
			base.Serialize(keys, bWrite);
			if (bWrite)
			{
				keys["maxspeed"] = Text(MaxSpeed);
				keys["maxtorque"] = Text(MaxTorque);
				keys["continuousrotation"] = Text(ContinuousRotationEnabled);
				keys["maintainsabsoluteangle"] = Text(MaintainsAbsoluteAngle);
			}
			else
			{
				MaxSpeed = Read(keys, "maxspeed", MaxSpeed);
				MaxTorque = Read(keys, "maxtorque", MaxTorque);
				ContinuousRotationEnabled = Read(keys, "continuousrotation", ContinuousRotationEnabled);
				MaintainsAbsoluteAngle = Read(keys, "maintainsabsoluteangle", MaintainsAbsoluteAngle);
			}
		}
	}

	public class GenericDeviceDistanceIniFileConfig : GenericDeviceIniFileConfig
	{
		/// <summary>
		/// Detection length, in meters.
		/// </summary>
		public double Length { get; set; }

		protected override void Serialize(IDictionary keys, bool bWrite)
		{
			base.Serialize(keys, bWrite);
			if (bWrite)
			{
				keys["length"] = Text(Length);
			}
			else
			{
				Length = Read(keys, "length", Length);
			}
		}
	}

	/// <summary>
	/// One axis of a gyro/accelerometer: the range of its linear and angular measures.
	/// </summary>
	public class GenericDeviceGyroAxis
	{
		public double LinearRange { get; set; }
		public double AngularRange { get; set; }

		/// <summary>
		/// Copies both ranges; the axis objects themselves stay in place.
		/// </summary>
		public void From(GenericDeviceGyroAxis Axis)
		{
			LinearRange = Axis.LinearRange;
			AngularRange = Axis.AngularRange;
		}
	}

	public class GenericDeviceGyroIniFileConfig : GenericDeviceIniFileConfig
	{
		/// <summary>
		/// The same instances are returned by the properties for the life of the config, so edits
		/// made through AxisXSettings and the others go straight into what Serialize writes.
		/// </summary>
		private GenericDeviceGyroAxis _AxisX = new GenericDeviceGyroAxis();
		private GenericDeviceGyroAxis _AxisY = new GenericDeviceGyroAxis();
		private GenericDeviceGyroAxis _AxisZ = new GenericDeviceGyroAxis();

		public GenericDeviceGyroAxis AxisXSettings { get { return _AxisX; } }
		public GenericDeviceGyroAxis AxisYSettings { get { return _AxisY; } }
		public GenericDeviceGyroAxis AxisZSettings { get { return _AxisZ; } }
		public bool GravityEnabled { get; set; }

		protected override void Serialize(IDictionary keys, bool bWrite)
		{
			base.Serialize(keys, bWrite);
			if (bWrite)
			{
				keys["gravity"] = Text(GravityEnabled);
			}
			else
			{
				GravityEnabled = Read(keys, "gravity", GravityEnabled);
			}
			// Axes are handled after gravity in both directions, each through the same helper.
			SerializeAxis(keys, "x", _AxisX, bWrite);
			SerializeAxis(keys, "y", _AxisY, bWrite);
			SerializeAxis(keys, "z", _AxisZ, bWrite);
		}

		void SerializeAxis(IDictionary keys, string Axis, GenericDeviceGyroAxis Settings, bool bWrite)
		{
			if (bWrite)
			{
				// For example, axis "x" gives the keys "axisx.linearrange" and
				// "axisx.angularrange".
				keys["axis" + Axis + ".linearrange"] = Text(Settings.LinearRange);
				keys["axis" + Axis + ".angularrange"] = Text(Settings.AngularRange);
			}
			else
			{
				Settings.LinearRange = Read(keys, "axis" + Axis + ".linearrange", Settings.LinearRange);
				Settings.AngularRange = Read(keys, "axis" + Axis + ".angularrange", Settings.AngularRange);
			}
		}
	}

	public class GenericDeviceEmitterReceiverIniFileConfig : GenericDeviceIniFileConfig
	{
		public bool LimitRangeToZoneLength { get; set; }

		protected override void Serialize(IDictionary keys, bool bWrite)
		{
			base.Serialize(keys, bWrite);
			if (bWrite)
			{
				keys["limitrange"] = Text(LimitRangeToZoneLength);
			}
			else
			{
				LimitRangeToZoneLength = Read(keys, "limitrange", LimitRangeToZoneLength);
			}
		}
	}

	public class GenericDeviceEmitterReceiverWithNormIniFileConfig : GenericDeviceEmitterReceiverIniFileConfig
	{
		public EmitterReceiverNorms Norm { get; set; }

		protected override void Serialize(IDictionary keys, bool bWrite)
		{
			// The norm key is added on top of "limitrange" from the parent class.
			base.Serialize(keys, bWrite);
			if (bWrite)
			{
				keys["norm"] = Text(Norm);
			}
			else
			{
				Norm = Read(keys, "norm", Norm);
			}
		}
	}

	public class GenericDeviceEmitterReceiverWithIPAddrIniFileConfig : GenericDeviceEmitterReceiverWithNormIniFileConfig
	{
		public GenericDeviceEmitterReceiverWithIPAddrIniFileConfig()
		{
			// Both strings start non-null, before any read.
			NetworkName = "";
			IPAddr = "";
		}

		public string NetworkName { get; set; }
		public string IPAddr { get; set; }

		protected override void Serialize(IDictionary keys, bool bWrite)
		{
			base.Serialize(keys, bWrite);
			if (bWrite)
			{
				// These strings are stored as they are, not passed through Text like the other
				// values.
				keys["networkname"] = NetworkName;
				keys["ipaddr"] = IPAddr;
			}
			else
			{
				NetworkName = Read(keys, "networkname", NetworkName);
				IPAddr = Read(keys, "ipaddr", IPAddr);
			}
		}
	}
}
