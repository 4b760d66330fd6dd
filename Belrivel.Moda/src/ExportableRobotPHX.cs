/*
 * Concrete RobotPHX subclass with no added members. Its Dispose(bool) only passes the disposing
 * flag on to RobotPHX.
 */
using System.Runtime.InteropServices;
using Moda;

namespace Moda {
public class ExportableRobotPHX : RobotPHX {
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
