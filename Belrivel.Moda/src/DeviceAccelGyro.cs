/*
 * Holds timed linear and angular readings, as one value pair or as three-element arrays, with copy
 * constructors and an op_Assign that copies values in place. DeviceAccelGyro adds nothing but
 * passing disposal on to Device.
 */
using System.Runtime.InteropServices;

namespace Moda {
public class AXISAccelerations {
  // Constructor/Destructor pattern
  public AXISAccelerations()
  {
	Angular = 0; Linear = 0; time = 0;
  }
  public AXISAccelerations(AXISAccelerations a)
  {
	time = a.time; Linear = a.Linear; Angular = a.Angular;
  }

  // Operators and generic methods
  public AXISAccelerations op_Assign(AXISAccelerations a)
  {
	time = a.time; Linear = a.Linear; Angular = a.Angular; return this;
  }

  public float time;
  public float Linear, Angular;
};

public class AXISXYZAccelerations {
  // Constructor/Destructor pattern
  public AXISXYZAccelerations()
  {
	time = 0;

	Linear = new float[3];
	Angular = new float[3];

	for (int iA = 0; iA<3; iA++)
	{
	  Linear[iA] = 0;
	  Angular[iA] = 0;
	}
  }

  public AXISXYZAccelerations(AXISXYZAccelerations a)
  {
	// Fresh arrays are allocated before op_Assign runs, so the copy never shares its Linear or
	// Angular arrays with the source.
	Linear = new float[3];
	Angular = new float[3];

	op_Assign(a);
  }
  
  // Operators and generic methods
  public AXISXYZAccelerations op_Assign(AXISXYZAccelerations a)
  {
	// Copies element by element into this object's existing arrays. Both objects' arrays need at
	// least three entries, and a null argument throws.
	time = a.time;

	for (int iL = 0; iL<3; iL++)
	  Linear[iL] = a.Linear[iL];

	for (int iA = 0; iA<3; iA++)
	  Angular[iA] = a.Angular[iA];

	return this;
  }

  public float time;
  public float[] Linear, Angular;
};

public abstract class DeviceAccelGyro : Device {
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
