using System.Runtime.InteropServices;

namespace Moda {
public partial class DevicesGroupMotor : DevicesGroup {
  // Final Destructor...
  private unsafe void Destroy()
  {
	// ***NEW*** v1.2
	ModaCPP.DevicesGroupMotor *p = _pGroup;
	// Native cleanup first, then free; the pointer is cleared afterward.
	if (p != null)
	{
	  // Obligated sequence: Kill in the class, then the object
	  Module1.nk(p);
	  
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
  private unsafe ModaCPP.DevicesGroupMotor *_pGroup;
}
}
