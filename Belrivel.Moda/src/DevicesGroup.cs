using System;
using System.Runtime.InteropServices;

namespace Moda {
/// <summary>
/// Base for native device groups. Subclasses own the native group; a null group makes every call
/// return false.
/// </summary>
public abstract class DevicesGroup : IDisposable {
  public DevicesGroup(Connection pConnection)
  {
	_pConnection = pConnection;
  }
  private void Destroy()
  {
  }

  // Adds a device to the group (if not previously added). Returns true if the device has been added, else false.
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool AddDevice(Device pDevice)
  {
	bool bAdded = false;

	if (GetGroup() != null)
	{
	  // The device must not be null. A device without a native pointer passes null on to native
	  // code.
	  ModaCPP.Device *pUnmanagedDevice = pDevice._pDevice;
	  // The native side decides about duplicates; re-adding a device is reported as false.
	  bAdded = Module1.mj(GetGroup(), pUnmanagedDevice);
	}

	return bAdded;
  }

  // If previously added, removes the device from the group...
  // Returns true if the device has been removed, else false.
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool RemoveDevice(Device pDevice)
  {
	bool bRemoved = false;

	if (GetGroup() != null)
	{
	  ModaCPP.Device *pUnmanagedDevice = pDevice._pDevice;
	  bRemoved = Module1.mk(GetGroup(), pUnmanagedDevice);
	}

	return bRemoved;
  }


  // Turns On all the devices of the group
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool On()
  {
	// False both when there is no native group and when the native call fails.
	bool ok = false;

	if (GetGroup() != null)
	  ok = Module1.ml(GetGroup());

	return ok;
  }

  // Turns Off all the devices of the group
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool Off()
  {
	bool ok = false;

	if (GetGroup() != null)
	  ok = Module1.mm(GetGroup());

	return ok;
  }


  // Returns the connection this group is linked with...
  public Connection GetConnection()
  {
	return _pConnection;
  }

  // Dispose: Destroys this group and unattach the devices references
  protected abstract unsafe ModaCPP.DevicesGroup *GetGroup();

  /// <summary>
  /// The base type holds no native state; subclasses free their group before calling this.
  /// </summary>
  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
  }

  public void Dispose()
  {
	Dispose(true);
	GC.SuppressFinalize(this);
  }

  //protected
  protected Connection _pConnection;
}
}
