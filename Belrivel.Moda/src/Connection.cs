using System;
using System.Runtime.InteropServices;

namespace Moda {
public partial class Connection : IDisposable {
  // Constructor/Destructor pattern. LONG BLOCK CALL (handshaking)
  public unsafe Connection([MarshalAs(UnmanagedType.U1)] bool bEnableConnectionConsoleMessages)
  {
	// Preinit for exception management
	ModaCPP.Connection *pNew;

	// Raw native allocation of 36 bytes for the native connection object; this size must match
	// that native type.
	pNew = (ModaCPP.Connection *)Module1.@new(36);
	bool bConstructed = false;
	ModaCPP.Connection *pCreated;
	try
	{
	  if (pNew != null)
	  {
		// Blocking handshake with the server. If it throws, bConstructed stays false and the
		// finally block frees the raw memory.
		pCreated = Module1.ok(pNew, bEnableConnectionConsoleMessages);
		bConstructed = true;
	  }
	  else
	  { pCreated = null;
		// A failed allocation is not an exception here; it leaves the connection pointer null.
		bConstructed = true;
	  }
	}
	finally
	{
	  if (!bConstructed)
	  {
		Module1.delete(pNew);
	  }
	}
	// Null if allocation failed; the later methods pass it on without a check.
	pConnection = pCreated;
	// No external managment delete, i.e. this class manage correctly the 
	// deallocation of the native connection.
  }

  // Returns whether the connection is connected
  [return: MarshalAs(UnmanagedType.U1)] 
  public unsafe bool IsConnected()
  {
	// The native call receives a null pointer if the allocation failed.
	return Module1.kt(pConnection);
  }

  // Closes the connection, i.e. disconnects the client from the MODA Server
  public unsafe void Disconnect()
  {
	Module1.ku(pConnection);
  }

  // Returns whether the connection is connected (Same than IsConnected())
  public unsafe bool Connected
  {
	[return: MarshalAs(UnmanagedType.U1)] get
	{return Module1.kt(pConnection);
	}
  }

  // Returns the current robot time
  public unsafe uint GetTime()
  {
	return Module1.oq(pConnection);
  }

  // Waits (=BLOCKING WAIT) the given time (in milliseconds) or until the last robot time is greater than or equals to uTimeToWait. Returns the actual robot time.
  public unsafe uint WaitTime(uint TimeToWait)
  {
	return Module1.os(pConnection, TimeToWait);
  }

  // Waits (=BLOCKING WAIT) the given delay (in milliseconds) from the last robot time. Returns the actual robot time.
  public unsafe uint Wait(uint DelayToWait)
  {
	return Module1.ot(pConnection, DelayToWait);
  }

  // Alias for Wait() (Same as VB's Sleep())
  public unsafe uint Sleep(uint DelayToWait)
  {
	return Module1.ot(pConnection, DelayToWait);
  }

  // Sends a PAUSE command for the current MODAServer simulation
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool SimulationPause()
  {
	return Module1.ou(pConnection);
  }

  // Sends a RUN command for the current MODAServer simulation
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool SimulationRun()
  {
	return Module1.ov(pConnection);
  }

  // To retreive the underlying unmanaged pointer
  public unsafe ModaCPP.Connection *GetUnmanagedConnection()
  {
	return pConnection;
  }


  // Encapsulation of possible long operations on connection state... So disable any callers usage of the connection...
  public unsafe void Lock()
  {
	// Locks the native critical section inside the connection. Every Lock needs one Unlock on the
	// same thread.
	_RTL_CRITICAL_SECTION *lpCriticalSection = &pConnection->_CritSec;

	Module1.EnterCriticalSection(lpCriticalSection);
  }

  // To resume unlock after a lock()  function
  public unsafe void Unlock()
  {
	_RTL_CRITICAL_SECTION *lpCriticalSection = &pConnection->_CritSec;

	Module1.LeaveCriticalSection(lpCriticalSection);
  }

  // Dispose: Destroys the connection
  public void Dispose()
  {
	Dispose(true);

	GC.SuppressFinalize(this);
  }

  //Public

  // Tests if the MODA Server is running on the local computer
  // Useful routine to display an initialization message if the MODAServer is inaccessible
  [return: MarshalAs(UnmanagedType.U1)]
  public static bool WaitMODAServerIsRunningOnLocalhost(uint dwWaitTimeout)
  {
	// Blocks for up to the given timeout while waiting for the local server.
	return Module1.ol(dwWaitTimeout);
  }

  /// <summary>
  /// Blocks for up to the given timeout while waiting for the local EXEC to stop.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public static bool WaitEXECCompleteStopOnLocalhost(uint dwWaitTimeout)
  {
	return Module1.om(dwWaitTimeout);
  }


  //Internal
  private unsafe ModaCPP.Connection *pConnection;
}
}
