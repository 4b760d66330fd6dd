using System.Runtime.InteropServices;

namespace Moda {
public partial class DevicesGroupAccelGyro : DevicesGroup {
  // Final Destructor...
  private unsafe void Destroy()
  {
	// ***NEW*** v1.2
	ModaCPP.DevicesGroupAccelGyro *p = _pGroup;
	// Native cleanup first, then free.
	if (p != null)
	{
	  // Obligated sequence: Kill in the class, then the object
	  Module1.mp(p);
	  
	  Module1.delete(p);
	  _pGroup = null;
	}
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
  private unsafe ModaCPP.DevicesGroupAccelGyro *_pGroup;
}
}
