using System;
using System.Runtime.InteropServices;

namespace Moda {
public partial class DevicesGroupActuatingCylinder : DevicesGroup {
  // Final Destructor...
  private unsafe void Destroy()
  {
	// ***NEW*** v1.2
	ModaCPP.DevicesGroupActuatingCylinder *p = _pGroup;
	// Native cleanup first, then free.
	if (p != null)
	{
	  // Obligated sequence: Kill in the class, then the object
	  Module1.mv(p);
	  
	  Module1.delete(p);
	  _pGroup = null;
	}
  }

  // Commands all devices of this group to move to the given length
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPosition(float Position,
														float Speed)
  {
	return Module1.mw(_pGroup, Position, Speed);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPosition(float Position)
  {
	return Module1.mw(_pGroup, Position);
  }

  // Commands all devices of this group to move to the given rotated length of the actuating cylinder
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPositionIndex(int Index,
														 float Speed)
  {
	return Module1.my(_pGroup, Index, Speed);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool GoPositionIndex(int Index)
  {
	return Module1.my(_pGroup, Index);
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

  //private
  private unsafe ModaCPP.DevicesGroupActuatingCylinder *_pGroup;
}
}
