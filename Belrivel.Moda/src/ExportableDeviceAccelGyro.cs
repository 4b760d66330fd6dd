/*
 * Subclass of DeviceAccelGyro that adds no state; its Dispose override only forwards the disposing
 * flag to the base class.
 */
using System.Data.OleDb;
using pelravik.lib;
using Labters;

namespace Moda {
	public class ExportableDeviceAccelGyro:DeviceAccelGyro
	{
    public ExportableDeviceAccelGyro ()
    {
    }

    protected override void Dispose ( bool disposing )
    {
    	if ( disposing )
    	{
    		try
    		{
    		}
    		finally
    		{
			// Runs in finally, so base cleanup is reached even if the try throws.
			base.Dispose ( true );
    		}
    	}
	else
	{
		base.Dispose ( false );
	}
    }

	}
}
