using System;

namespace Moda {
public abstract partial class RobotPHX : IDisposable {
  public unsafe RobotPHX()
  {
	_pPhx = null;
  }

  // Returns the phx connection
  public Connection Connection
  {
	get
	{
	return _pConnection;
	}
  }
  public string Name
  {
	get
	{
	return _Name;
	}
  }


  // Returns the specified sub phx with relative name (or null of an error occured or not found)
  public RobotPHX QueryRobotPHX(string RelativeName)
  {
	// Sub robots are addressed by a slash-joined path under this robot's name, e.g. "arm" + "/" +
	// "hand" gives "arm/hand".
	return _pConnection.QueryRobotPHX(_Name + "/" + RelativeName);
  }

  // Returns the current MODA Server Time (in milliseconds)
  public unsafe uint GetTime()
  {
	return Module1.pg(_pPhx);
  }

  // Waits (=BLOCKING WAIT) the given time (in milliseconds) or until the last robot time is greater than or equals to uTimeToWait. Returns the actual robot time.
  public unsafe uint WaitTime(uint TimeToWait)
  {
	return Module1.ph(_pPhx, TimeToWait);
  }

  // Waits (=BLOCKING WAIT) the given delay (in milliseconds) from the last robot time. Returns the actual robot time.
  public unsafe uint Wait(uint DelayToWait)
  {
	return Module1.pi(_pPhx, DelayToWait);
  }

  // Alias for Wait() (Same as VB's Sleep())
  public unsafe uint Sleep(uint DelayToWait)
  {
	return Module1.pi(_pPhx, DelayToWait);
  }

  // Dispose: Destroys the robot
  public void Dispose()
  {
	Dispose(true);
	GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Stays null until set elsewhere; the time and wait calls pass it to native code without a null
  /// check.
  /// </summary>
  internal unsafe ModaCPP.RobotPHX	*_pPhx;
  internal Connection				_pConnection;
  internal string					_Name;
}
}
