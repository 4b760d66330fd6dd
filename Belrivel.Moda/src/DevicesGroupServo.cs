using System;
using System.Runtime.InteropServices;

namespace Moda {
public partial class DevicesGroupServo : DevicesGroup {
  // Final Destructor...
  private unsafe void Destroy()
  {
	// ***NEW*** v1.2
	ModaCPP.DevicesGroupServo *p = _pGroup;
	// Cleanup must come before free; reversing them would use freed memory.
	if (p != null)
	{
	  // Obligated sequence: Kill in the class, then the object
	  Module1.ns(p);
	  
	  Module1.delete(p);
	  _pGroup = null;
	}
  }

  // Commands all devices of this group to move to the given position (in Radians)
  // Parameters:
  //   Rad  : Position in radians
  //   SpeedRadPerSec : Speed in radians/second (default -1 means max speed)
  // Returns whether the command is successfull (false if check failed)
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPositionRad(float Rad,
												   float SpeedRadPerSec)
  {
	return Module1.nt(_pGroup, Rad, SpeedRadPerSec);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPositionRad(float Rad)
  {
	// Without a speed, the native default speed is used.
	return Module1.nt(_pGroup, Rad);
  }

  // Commands all devices of this group to move to the given rotated positions of the motors
  // Parameters:
  //   Index  : Position index (0-INT_MAX)
  //   SpeedRadPerSec : Speed in radians/second (default -1 means max speed)
  // Returns whether the command is successfull (false if check failed)
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPositionIndex(int Index,
												  float SpeedRadPerSec)
  {
	return Module1.nv(_pGroup, Index, SpeedRadPerSec);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPositionIndex(int Index)
  {
	return Module1.nv(_pGroup, Index);
  }

  // Commands all devices of this group to move to the given position (in Degrees)
  // Parameters:
  //   Deg  : Position in degree
  //   SpeedDegPerSec : Speed in degree/second (default -1.0 means max speed)
  // Returns whether the command is successfull (false if check failed)
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPositionDeg(float Deg,
												  float SpeedDegPerSec)
  {
	return Module1.nx(_pGroup, Deg, SpeedDegPerSec);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPositionDeg(float Deg)
  {
	return Module1.nx(_pGroup, Deg);
  }

  // protected
  protected override unsafe ModaCPP.DevicesGroup *GetGroup()
  {
	return (ModaCPP.DevicesGroup *)(_pGroup);
  }

  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
	if (bDisposing)
	{
	  try
	  {
	Destroy();
	  }
	  finally
	  {
		base.Dispose(true);
	  }
	}
	else
	  base.Dispose(false);
  }

  //Private
  private unsafe ModaCPP.DevicesGroupServo *_pGroup;
}
}
