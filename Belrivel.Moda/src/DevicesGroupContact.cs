using System.Runtime.InteropServices;

namespace Moda {
public partial class DevicesGroupContact : DevicesGroup {
  // Final Destructor...
  private unsafe void Destroy()
  {
	// ***NEW*** v1.2
	ModaCPP.DevicesGroupContact *p = _pGroup;

	// Same order as the other groups: native cleanup first, then free.
	if (p != null)
	{
	  // Obligated sequence: Kill in the class, then the object
	  Module1.nd(p);
	  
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
  private unsafe ModaCPP.DevicesGroupContact *_pGroup;
}
}
