using System.Runtime.InteropServices;

namespace Moda {
public partial class DevicesGroupDistance : DevicesGroup {
  // Final Destructor...
  private unsafe void Destroy()
  {
	// ***NEW*** v1.2
	ModaCPP.DevicesGroupDistance *p = _pGroup;
	// The native group is cleaned up first, then its memory is freed. The pointer is cleared, so a
	// second call frees nothing.
	if (p != null)
	{
	  // Obligated sequence: Kill in the class, then the object
	  Module1.nh(p);

	  Module1.delete(p);
	  _pGroup = null;
	}
  }

  // protected access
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
  private unsafe ModaCPP.DevicesGroupDistance *_pGroup;
}
}
