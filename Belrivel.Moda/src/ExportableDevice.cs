/*
 * Two concrete, instantiable device classes, a motor and a servo motor, that add no behaviour.
 * Their disposal only passes the disposing flag on to their base classes.
 */
using System.Runtime.InteropServices;
using Moda;

namespace Moda {
public class ExportableCoreDeviceMotor : DeviceMotor {
  public ExportableCoreDeviceMotor()
  {
  }

  private void Destroy()
  {
  }

  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
	if (bDisposing)
	{
	  try
	  {
	  }
	  finally
	  {
		base.Dispose(true);
	  }
	}
	else
	  base.Dispose(false);
  }
}

/// <summary>
/// Disposal goes through DeviceServoMotor and then DeviceMotor before it reaches Device.
/// </summary>
public class ExportableCoreDeviceServoMotor : DeviceServoMotor {
  private void Destroy()
  {
  }

  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
	if (bDisposing)
	{
	  try
	  {
	  }
	  finally
	  {
		base.Dispose(true);
	  }
	}
	else
	  base.Dispose(false);
  }
}
}
