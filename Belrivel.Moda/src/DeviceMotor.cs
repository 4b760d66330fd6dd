/*
 * Abstract Device subclass whose disposal only hands the disposing flag to Device, because its try
 * block is empty.
 */
using System.Runtime.InteropServices;

namespace Moda {
public abstract class DeviceMotor : Device {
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
