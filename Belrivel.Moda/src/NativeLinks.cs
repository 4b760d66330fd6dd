/*
 * Managed methods over native simulation objects. A Connection wraps an unmanaged connection
 * pointer; robots are looked up through it and keep a native robot pointer plus a reference back
 * to the Connection, and devices are looked up through a robot in the same way. Every native call
 * goes through Module1. Each wrapper's Dispose destructs and deletes its own native object, then
 * nulls the pointer, so a repeated Dispose does nothing further. Device groups are built from a
 * connection and an ActiveEntityClasses value passed as uint.
 */
using System;
using System.Runtime.InteropServices;
using Belrivel.CommonsManaged;

namespace Moda {
public partial class Connection {
  // Connects to the MODA Server of the given computer (network name or IP address). Returns whether it is connected.
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool Connect(string Host)
  {
	// The native result comes back as a one-byte bool, as the U1 return marshaling declares.
	return Module1.Connect(pConnection, Host);
  }

  // Returns the names of the robots of the simulation
  public unsafe string[] GetRobotPHXsList()
  {
	return Module1.GetRobotPHXsList(pConnection);
  }

  // Returns the robot of the given name, or the sub robot of a "robot/sub robot" name (null if not found)
  public unsafe RobotPHX QueryRobotPHX(string Name)
  {
	// A null pointer from the native lookup means no such robot. Otherwise the result is always an
	// ExportableRobotPHX that shares this connection.
	ModaCPP.RobotPHX *pPhx = Module1.QueryRobotPHX(pConnection, Name);
	if (pPhx == null)
	  return null;
	ExportableRobotPHX robot = new ExportableRobotPHX();
	robot._pPhx = pPhx;
	robot._pConnection = this;
	// The name is kept as asked for, so a "robot/sub robot" name stays whole.
	robot._Name = Name;
	return robot;
  }

  /// <summary>
  /// Only the null test on the pointer guards the release; bDisposing is not read.
  /// </summary>
  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
	if (pConnection != null)
	{
	  // The native object is destructed first and its memory deleted second.
	  Module1.DestructConnection(pConnection);
	  Module1.delete(pConnection);
	  pConnection = null;
	}
  }
}

public abstract partial class RobotPHX {
  // Returns the names of this robot's entities of the given class, relative to it (with those of its sub robots when Recurse)
  public unsafe string[] GetEntitiesList(ActiveEntityClasses Class, [MarshalAs(UnmanagedType.U1)] bool Recurse)
  {
	// The class goes to the native side as uint; Recurse selects whether sub robots' entities are
	// included.
	return Module1.GetEntitiesList(_pPhx, (uint)Class, Recurse);
  }

  // Returns the device of the given name and class (None for any class), or null if not found
  public unsafe T QueryDevice<T>(string Name, ActiveEntityClasses Class) where T : Device, new()
  {
	ModaCPP.Device *pDevice = Module1.QueryDevice(_pPhx, Name, (uint)Class);
	if (pDevice == null)
	  return null;
	// The new() constraint lets any Device subclass with a parameterless constructor be filled in
	// here with the native pointer, the owning robot and the name.
	T device = new T();
	device._pDevice = pDevice;
	device._pRobot = this;
	device._Name = Name;
	return device;
  }
  public T QueryDevice<T>(string Name) where T : Device, new()
  {
	return QueryDevice<T>(Name, ActiveEntityClasses.None);
  }

  /// <summary>
  /// Each typed lookup pairs a wrapper with one class. The class names do not always echo the
  /// wrapper's: the camera uses CoreDeviceImageSource, distance uses CoreDeviceRayDistance, and
  /// AccelGyro uses GyroAndAccel.
  /// </summary>
  public ExportableCoreDeviceActuatingCylinder QueryCoreDeviceActuatingCylinder(string Name)
  {
	return QueryDevice<ExportableCoreDeviceActuatingCylinder>(Name, ActiveEntityClasses.CoreDeviceActuatingCylinder);
  }
  public ExportableCoreDeviceAirPressure QueryCoreDeviceAirPressure(string Name)
  {
	return QueryDevice<ExportableCoreDeviceAirPressure>(Name, ActiveEntityClasses.CoreDeviceAirPressure);
  }
  public ExportableCoreDeviceCamera QueryCoreDeviceCamera(string Name)
  {
	return QueryDevice<ExportableCoreDeviceCamera>(Name, ActiveEntityClasses.CoreDeviceImageSource);
  }
  public ExportableCoreDeviceContact QueryCoreDeviceContact(string Name)
  {
	return QueryDevice<ExportableCoreDeviceContact>(Name, ActiveEntityClasses.CoreDeviceContact);
  }
  public ExportableCoreDeviceDistance QueryCoreDeviceDistance(string Name)
  {
	return QueryDevice<ExportableCoreDeviceDistance>(Name, ActiveEntityClasses.CoreDeviceRayDistance);
  }
  public ExportableCoreDeviceMotor QueryCoreDeviceMotor(string Name)
  {
	return QueryDevice<ExportableCoreDeviceMotor>(Name, ActiveEntityClasses.CoreDeviceMotor);
  }
  public ExportableCoreDeviceServoMotor QueryCoreDeviceServoMotor(string Name)
  {
	return QueryDevice<ExportableCoreDeviceServoMotor>(Name, ActiveEntityClasses.CoreDeviceServoMotor);
  }
  public ExportableCoreDeviceSurfaceMotion QueryCoreDeviceSurfaceMotion(string Name)
  {
	return QueryDevice<ExportableCoreDeviceSurfaceMotion>(Name, ActiveEntityClasses.CoreDeviceSurfaceMotion);
  }
  public ExportableDeviceAccelGyro QueryDeviceAccelGyro(string Name)
  {
	return QueryDevice<ExportableDeviceAccelGyro>(Name, ActiveEntityClasses.GyroAndAccel);
  }
  public ExportableDeviceEmitterReceiver QueryDeviceEmitterReceiver(string Name)
  {
	return QueryDevice<ExportableDeviceEmitterReceiver>(Name, ActiveEntityClasses.EmitterReceiver);
  }

  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
	if (_pPhx != null)
	{
	  Module1.DestructRobotPHX(_pPhx);
	  Module1.delete(_pPhx);
	  _pPhx = null;
	}
  }
}

public partial class Device {
  protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
	if (_pDevice != null)
	{
	  Module1.DestructDevice(_pDevice);
	  Module1.delete(_pDevice);
	  _pDevice = null;
	}
  }
}

public abstract partial class DeviceCamera {
  /// <summary>
  /// Unlike the Dispose methods, this only deletes the image, with no destruct call before it.
  /// </summary>
  private unsafe void Destroy()
  {
	if (_pCPPImage != null)
	{
	  Module1.delete(_pCPPImage);
	  _pCPPImage = null;
	}
  }

  // Returns the camera settings (not Valid if the server did not give them)
  public unsafe DeviceCameraSettings GetCameraSettings()
  {
	DeviceCameraSettings Settings = new DeviceCameraSettings();
	int dx, dy, Format;
	float ZoomFactor;
	// Fields are filled and Valid set only when the native call returns true; otherwise the
	// settings are returned as constructed.
	if (Module1.GetCameraSettings(_pDevice, out dx, out dy, out ZoomFactor, out Format))
	{
	  Settings.HorizontalResolution = dx;
	  Settings.VerticalResolution = dy;
	  Settings.ZoomFactor = ZoomFactor;
	  Settings.Format = (SurfaceFormats)Format;
	  Settings.Valid = true;
	}
	return Settings;
  }

  public unsafe void SetCameraSettings(DeviceCameraSettings Settings)
  {
	// Sends the values as they stand, without checking Valid; the format goes over as int.
	Module1.SetCameraSettings(_pDevice, Settings.HorizontalResolution, Settings.VerticalResolution, Settings.ZoomFactor, (int)Settings.Format);
  }
}

// Each group takes the devices of its class
public partial class DevicesGroupActuatingCylinder {
  /// <summary>
  /// The base constructor runs first with the connection, then _pGroup is set to a native group for
  /// this class, cast to the group's own native type.
  /// </summary>
  public unsafe DevicesGroupActuatingCylinder(Connection pConnection) : base(pConnection)
  {
	_pGroup = (ModaCPP.DevicesGroupActuatingCylinder *)Module1.NewDevicesGroup(pConnection.GetUnmanagedConnection(), (uint)ActiveEntityClasses.CoreDeviceActuatingCylinder);
  }
}
public partial class DevicesGroupServo {
  public unsafe DevicesGroupServo(Connection pConnection) : base(pConnection)
  {
	_pGroup = (ModaCPP.DevicesGroupServo *)Module1.NewDevicesGroup(pConnection.GetUnmanagedConnection(), (uint)ActiveEntityClasses.CoreDeviceServoMotor);
  }
}
public partial class DevicesGroupAccelGyro {
  public unsafe DevicesGroupAccelGyro(Connection pConnection) : base(pConnection)
  {
	_pGroup = (ModaCPP.DevicesGroupAccelGyro *)Module1.NewDevicesGroup(pConnection.GetUnmanagedConnection(), (uint)ActiveEntityClasses.GyroAndAccel);
  }
}
public partial class DevicesGroupContact {
  public unsafe DevicesGroupContact(Connection pConnection) : base(pConnection)
  {
	_pGroup = (ModaCPP.DevicesGroupContact *)Module1.NewDevicesGroup(pConnection.GetUnmanagedConnection(), (uint)ActiveEntityClasses.CoreDeviceContact);
  }
}
public partial class DevicesGroupDistance {
  public unsafe DevicesGroupDistance(Connection pConnection) : base(pConnection)
  {
	_pGroup = (ModaCPP.DevicesGroupDistance *)Module1.NewDevicesGroup(pConnection.GetUnmanagedConnection(), (uint)ActiveEntityClasses.CoreDeviceRayDistance);
  }
}
public partial class DevicesGroupMotor {
  public unsafe DevicesGroupMotor(Connection pConnection) : base(pConnection)
  {
	_pGroup = (ModaCPP.DevicesGroupMotor *)Module1.NewDevicesGroup(pConnection.GetUnmanagedConnection(), (uint)ActiveEntityClasses.CoreDeviceMotor);
  }
}
public partial class DevicesGroupSurfaceMotion {
  public unsafe DevicesGroupSurfaceMotion(Connection pConnection) : base(pConnection)
  {
	_pGroup = (ModaCPP.DevicesGroupSurfaceMotion *)Module1.NewDevicesGroup(pConnection.GetUnmanagedConnection(), (uint)ActiveEntityClasses.CoreDeviceSurfaceMotion);
  }
}
}
