/*
 * Abstract Device subclass whose Dispose(bool) only passes the disposing flag to Device, because
 * its try block is empty.
 */
using System.Runtime.InteropServices;

namespace Moda {
public abstract class DeviceSurfaceMotion : Device {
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
