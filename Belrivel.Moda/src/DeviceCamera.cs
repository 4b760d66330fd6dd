/*
 * Holds requested camera settings in DeviceCameraSettings and declares the abstract camera device.
 * Its CameraSettings property goes through GetCameraSettings and SetCameraSettings, and its
 * disposal runs Destroy before the base class.
 */
using System.Runtime.InteropServices;
using Moda;

namespace Moda {
//Special Structure
public class DeviceCameraSettings {
  /// <summary>
  /// Defaults are a 0 by 0 resolution, a zoom factor of 1.0, not valid, and an unknown format. The
  /// setters store values without any checks.
  /// </summary>
  public DeviceCameraSettings()
  {
	_dy = _dx = 0;
	_ZoomFactor = 1.0f;
	_bValid = false;
	_Format = SurfaceFormats.UnknowFormat;
  }
  public int HorizontalResolution
  {
	get {return _dx;}
	set {_dx = value;}
  }
  public int VerticalResolution
  {
	get {return _dy;}
	set {_dy = value;}
  }
  public float ZoomFactor
  {
	get
	{
	  return _ZoomFactor;
	}
	set
	{
	  _ZoomFactor = value;
	}
  }
  public bool Valid
  {
	[return: MarshalAs(UnmanagedType.U1)] 
	get {return _bValid;}
	[param: MarshalAs(UnmanagedType.U1)] 
	set {_bValid = value;}
  }
  public SurfaceFormats Format
  {
	get {return _Format;}
	set {_Format = value;}
  }

  private int _dx;
  private int _dy;
  private SurfaceFormats _Format;
  private float _ZoomFactor;
  private bool _bValid;
}

public abstract partial class DeviceCamera : Device {
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
	if (bDisposing)
	{
	  try
	  {
	// The finally block makes the base Dispose run even if Destroy throws.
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

  ////
  // Specific Camera functions

  // Returns/sets the camera settings
  public DeviceCameraSettings CameraSettings
  {
	get
	{
	return GetCameraSettings();
	}
	set
	{
	  SetCameraSettings(value);
	}
  }


  private unsafe ModaCPP.CameraImage	*_pCPPImage;
}
}
