using System;
using System.Runtime.InteropServices;

namespace Moda {
public partial class Device : IDisposable {
  /// <summary>
  /// Starts with no native device, so GetLastSystemError returns -3 until a native device is
  /// attached.
  /// </summary>
  public unsafe Device()
  {
	_pDevice = null;
	_bWaitForResponse = true;
	_pRobot = null;
	_Name = "";
  }

  // SPECIFIC: Enums
  // Returns the class of the device, or None if there is no native device.
  public unsafe Belrivel.CommonsManaged.ActiveEntityClasses GetClass()
  {
	ModaCPP.Device *pDevice = _pDevice;
	if (pDevice == null)
	  return Belrivel.CommonsManaged.ActiveEntityClasses.None;
	return (Belrivel.CommonsManaged.ActiveEntityClasses)pDevice->_Class;
  }

  // Common properties

  // Returns/sets the device response wait status.
  public bool WaitForResponse
  {
	[return: MarshalAs(UnmanagedType.U1)] 
	get
	{return _bWaitForResponse;
	}
	[param: MarshalAs(UnmanagedType.U1)] 
	set
	{_bWaitForResponse = value;
	}
  }

  // Returns the robot referenced by this device if any
  public RobotPHX Robot
  {
	get
	{
	return _pRobot;
	}
  }

  // Returns/sets the Device Name
  public string Name
  {
	get
	{
	return _Name;
	}
	set
	{
	  _Name = value;
	}
  }

  // Returns the last system error caused, or -3 if there is no native device.
  public unsafe int GetLastSystemError()
  {
	// -3 means there is no native device, not an error reported by the server.
	int lastError = -3;

	ModaCPP.Device *pDevice = _pDevice;
	if (pDevice != null)
	  lastError = pDevice->_errCodeLastSystemError;

	return lastError;
  }

  // Resets the last system error to zero ("error OK").
  public unsafe void ResetLastSystemError()
  {
	ModaCPP.Device *pDevice = _pDevice;
	if (pDevice != null)
	  pDevice->_errCodeLastSystemError = 0;
  }

  // Warning: INTERNAL USE ONLY!! No support for this function!
  // Returns a valid pointer on the native, unmanaged device or null on error.
  public unsafe ModaCPP.Device *GetUnmanagedDevice()
  {
	return _pDevice;
  }

  // Port of oldStyle event DeviceResponseProc(Device sender, int DeviceResponse);
  public delegate void DeviceErrorHandler(Device sender, int DeviceResponse);
  public event DeviceErrorHandler EventDeviceResponseNotEOK;
  /// <summary>
  /// The handler is copied to a local first, so an unsubscribe between the null check and the call
  /// cannot cause a null call.
  /// </summary>
  protected void raise_EventDeviceResponseNotEOK(Device value0, int value1)
  {
	DeviceErrorHandler handler = EventDeviceResponseNotEOK;
	if (handler != null)
	  handler(value0, value1);
  }


  // Dispose: Destroys the device
  public void Dispose()
  {
	Dispose(true);
	GC.SuppressFinalize(this);
  }


  /// <summary>
  /// Native device pointer; may be null, and every native access must check it first.
  /// </summary>
  internal unsafe ModaCPP.Device *_pDevice;
  //Internal
  internal bool			_bWaitForResponse;
  internal RobotPHX		_pRobot;
  internal	string		_Name;
}
}
