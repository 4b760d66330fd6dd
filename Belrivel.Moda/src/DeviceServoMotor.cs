/*
 * Abstract servo-motor device built on DeviceMotor. Its empty constructor and Dispose(bool) add
 * nothing, so disposal goes to DeviceMotor and then to Device.
 */
using System.Runtime.InteropServices;

namespace Moda {
public abstract class DeviceServoMotor : DeviceMotor {
  public DeviceServoMotor()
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
}
