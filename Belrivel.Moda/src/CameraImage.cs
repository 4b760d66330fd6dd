using System;
using System.Runtime.InteropServices;
// For Bitmap...
using System.Drawing;

namespace Moda {
/// <summary>
/// Managed view of a native camera frame. The native frame is not owned or freed here, so it must
/// outlive this object.
/// </summary>
public class CameraImage : IDisposable {
  public unsafe CameraImage(ModaCPP.CameraImage *pImage)
  {
	_pCPPImage = pImage;

	// Create our Bitmap Color useful palette
	if (_BWPalette == null)
	{
	  // The gray palette is static and built once, on the first construction, then shared by every
	  // image that has no palette of its own.
	  _BWPalette = new Color[256];
	  for (int gray = 0; gray<256; gray++)
		_BWPalette[gray] = Color.FromArgb(gray, gray, gray);
	}

	// Init everything
	_bValid = false;
	// All metrics stay zero and the format stays unknown when the native frame is not valid, so
	// callers see an empty image.
	_HorizontalResolution = 0;
	_VerticalResolution = 0;
	_ImageBytesSize = 0;
	_SurfaceFormat = SurfaceFormats.UnknowFormat;
	_LineBytesSize = 0;
	_GDIPixelFormat = System.Drawing.Imaging.PixelFormat.Undefined;

	if (pImage->_bValid)
	{
	  // Try to init...
	  _bValid = true;

	  _HorizontalResolution = pImage->_dx;
	  _VerticalResolution = pImage->_dy;
	  _ImageBytesSize = pImage->_cbBytesSize;
	  _SurfaceFormat = (SurfaceFormats)pImage->_Format;
	  _LineBytesSize = pImage->_cbLineSize;

	  // Update the GDI image format
	  switch(pImage->_Format)
	  {
		case (int)_eSurfaceFormats.FORMAT_B8G8R8A8:			// 32-bit
		  _GDIPixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
		  break;
		case (int)_eSurfaceFormats.FORMAT_B8G8R8X8:			// 24-bit with padding
		  _GDIPixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppRgb;
		  break;
		case (int)_eSurfaceFormats.FORMAT_B8G8R8:			// 24-bit
		  _GDIPixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
		  break;
		// R8G8B8 sets no GDI format, so the pixel format stays Undefined.
		case (int)_eSurfaceFormats.FORMAT_R8G8B8:
		  break;
		case (int)_eSurfaceFormats.FORMAT_LUMINANCE8:		// 8-bit
		  _GDIPixelFormat = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
		  break;
		// Export luminance is drawn as a 24-bit bitmap, while plain luminance uses an indexed
		// 8-bit one.
		case (int)_eSurfaceFormats.FORMAT_EXPORT_LUMINANCE:	// 8-bit
		  _GDIPixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
		  break;
	  }
	}
  }

  private void Destroy()
  {
  }


  /// <summary>
  /// Clears only the managed copies of the metrics; the native frame and its pointer are left as
  /// they are.
  /// </summary>
  public void Empty()
  {
	_bValid = false;
	_HorizontalResolution = 0;
	_VerticalResolution = 0;
	_ImageBytesSize = 0;
	_SurfaceFormat = SurfaceFormats.UnknowFormat;
	_LineBytesSize = 0;
	_GDIPixelFormat = System.Drawing.Imaging.PixelFormat.Undefined;
  }

  public SurfaceFormats GetSurfaceFormat()
  {
	return _SurfaceFormat;
  }
  public int GetVerticalResolution()
  {
	return _VerticalResolution;
  }
  public int GetHorizontalResolution()
  {
	return _HorizontalResolution;
  }
  public int GetLineBytesSize()
  {
	return _LineBytesSize;
  }
  public int GetImageBytesSize()
  {
	return _ImageBytesSize;
  }

  // Functions
  [return: MarshalAs(UnmanagedType.U1)] 
  public bool IsValid()
  {
	return _bValid;
  }

  /// <summary>
  /// Returns a fresh copy of the native bytes, or null when the native frame is not valid.
  /// </summary>
  public unsafe byte[] CreateImageBits()
  {
	byte[] arrayBits = null;

	ModaCPP.CameraImage *pImage = _pCPPImage;

	if (pImage->_bValid)
	{
	  // Sized from the native byte count, not from the cached copy, so the length follows the
	  // native frame if it changed.
	  arrayBits = new byte[pImage->_cbBytesSize];

	  IntPtr p = (IntPtr)pImage->_pbMask;
	  Marshal.Copy(p, arrayBits, 0, _pCPPImage->_cbBytesSize);

	  // Cleaning..
	  DoCollect();
	}

	return arrayBits;
  }

  /// <summary>
  /// The pointer refers to native memory and is only usable while the native frame is alive; no
  /// copy is made.
  /// </summary>
  public unsafe IntPtr GetImageBitsUnsafePointer()
  {
	return (IntPtr)_pCPPImage->_pbMask;
  }

  public unsafe void* GetCPPImage()
  {
	return _pCPPImage;
	}

  // "Global" method to display an image in the preferred Graphics with a GDI+ Bitmap
  public void Display(System.Drawing.Graphics g, System.Drawing.Bitmap _Bitmap, int x, int y)
  {
	// Point and image, any size
	if ((_Bitmap != null) && (g != null))
	{
	  Point ptStart = new Point(x, y);

	  g.DrawImage(_Bitmap, ptStart);
	}
  }

  public unsafe void Display(System.Drawing.Bitmap Bitmap, int x, int y)
	{
	  // Point and image, any size
	  if (Bitmap != null)
	  {
		Graphics g = Graphics.FromHdc((IntPtr)Module1.ks(_pCPPImage));

		if (g != null)
		{
		  Point ptStart = new Point(x, y);

		  g.DrawImage(Bitmap, ptStart);

		  g.Dispose();
		}
	  }
  }

  // "Global" method to Display an image in the preferred Graphics
  public void Display(System.Drawing.Graphics g, int x, int y)
  {
	// A new Bitmap is built on every call and is disposed once drawn.
	using (Bitmap _Bitmap = CreateImageBitmap())
	{
	  // Point and image, any size
	  if ((_Bitmap != null) && (g != null))
	  {
		Point ptStart = new Point(x, y);
	  
		g.DrawImage(_Bitmap, ptStart);
	  }
	}
  }

  // "Global" method to Display an image in the preferred Graphics
  public void Display(int x, int y)
  {
	// Draw the PBYTE bits in this DIB section...
	using (Bitmap _Bitmap = CreateImageBitmap())
	  Display(_Bitmap, x, y);
  }


  // Encapsulated function...
  protected Bitmap CreateImageBitmap()
  {
	// A frame with no GDI format (not valid, or R8G8B8) gives no Bitmap
	if (_GDIPixelFormat == System.Drawing.Imaging.PixelFormat.Undefined)
	  return null;

	// Create a Bitmap with the given Image
	Bitmap _Bitmap = new Bitmap(_HorizontalResolution, _VerticalResolution, _GDIPixelFormat);
  
	// When the native frame is not valid, the bitmap is returned blank at the cached size.
	unsafe
	{
	  ModaCPP.CameraImage *pImage = _pCPPImage;

	  if (pImage->_bValid)
	  {
		// Update the Bitmap Palette (if any): only the 8-bit indexed bitmap has one
		bool bIndexed = (_Bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
		if (bIndexed && pImage->_bPalette)
		{
		  System.Drawing.Imaging.ColorPalette Palette = _Bitmap.Palette;
	  
		  // Exactly 256 entries are read, so the native palette must hold at least 256 colors.
		  for (int iPal = 0; iPal<256; iPal++)
		  {
			_Color RGBQUAD = pImage->_PaletteRGBQUAD[iPal];

			Palette.Entries[iPal] = Color.FromArgb(RGBQUAD.bRed, RGBQUAD.bGreen, RGBQUAD.bBlue);
		  }
	  
		  _Bitmap.Palette = Palette;
		}
		else if (bIndexed)
		{
		  // Give black and white metrics
		  System.Drawing.Imaging.ColorPalette Palette = _Bitmap.Palette;
	  
		  for (int iPal = 0; iPal<256; iPal++)
		  {
			Palette.Entries[iPal] = _BWPalette[iPal];
		  }
	  
		  _Bitmap.Palette = Palette;
		}
	
		// Direct shot on the bits!!
		System.Drawing.Rectangle rect = new Rectangle(0,0,pImage->_dx, pImage->_dy);
	
		// The locked region uses the bitmap's own format, so the stride comes from GDI+ and may
		// differ from the native line size.
		System.Drawing.Imaging.PixelFormat _PixelFormat = _Bitmap.PixelFormat;
	
		System.Drawing.Imaging.BitmapData bmd = _Bitmap.LockBits(rect, 
															   System.Drawing.Imaging.ImageLockMode.WriteOnly,
															   _PixelFormat);
		
		IntPtr pBack = (IntPtr)pImage->_pbMask;
		IntPtr pFront = bmd.Scan0;
	  
		// Optimize with Backward/invert move...
		// Due to Bitmap & unmanaged image with shared BYTE mask
		if ((_PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed) ||
			((_PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb) && (_SurfaceFormat == SurfaceFormats.B8G8R8)))
		{
		  // The loop counter only counts rows; both pointers still move forward from the first
		  // row. With dy=480 it copies 480 lines.
		  for (int l=pImage->_dy-1; l>=0; l--)
		  {
			// Copies the native line size of each row, so that size must not exceed the bitmap
			// stride.
			Module1.kt(pBack.ToPointer(), pFront.ToPointer(), (uint)pImage->_cbLineSize);
		
			pBack = pBack + pImage->_cbLineSize;
			pFront = pFront + bmd.Stride;
		  }
		}
		else
		{
		  for (int l=0; l<pImage->_dy; l++)
		  {
			Module1.kt(pBack.ToPointer(), pFront.ToPointer(), (uint)pImage->_cbLineSize);
		
			pBack = pBack + pImage->_cbLineSize;
			pFront = pFront + bmd.Stride;
		  }
		}
	  
		// 5) Unlock
		_Bitmap.UnlockBits(bmd);
	  }
  }

	return _Bitmap;
  }

  // Properties
  public bool Valid
  {
	[return: MarshalAs(UnmanagedType.U1)]
	get 
	{
	  return _bValid;
	}
  }
  public int HorizontalResolution
  {
	get 
	{
	  return _HorizontalResolution;
	}
  }
  public int VerticalResolution
  {
	get 
	{
	  return _VerticalResolution;
	}
  }
  public int ImageBytesSize
  {
	get 
	{
	  return _ImageBytesSize;
	}
  }
  public int LineBytesSize
  {
	get 
	{
	  return _LineBytesSize;
	}
  }
  public SurfaceFormats SurfaceFormat
  {
	get 
	{
	  return _SurfaceFormat;
	}
  }

  /// <summary>
  /// Every read allocates and copies a new array.
  /// </summary>
  public byte[] ImageBits
  {
	get 
	{
	  return CreateImageBits();
	}
  }
  public Bitmap ImageBitmap
  {
	get 
	{
	  return CreateImageBitmap();
	}
  }
  public unsafe IntPtr ImageBitsUnsafePointer
  {
	get 
	{
	  return (IntPtr)_pCPPImage->_pbMask;
	}
  }
  public unsafe void *CPPImage
  {
	get 
	{
	  return _pCPPImage;
	}
  }


  /// <summary>
  /// Forces a full GC on every fifth call. The counter runs 0..4 and is shared by all images.
  /// </summary>
  void DoCollect()
  {
	// Maintenance du GC
	if (Module1.fv == 4)
	{
	  GC.Collect();
	  Module1.fv = 0;
	}
	else
	  Module1.fv++;
  }

  private bool _bValid;
  private int _HorizontalResolution;
  private int _VerticalResolution;
  private int _ImageBytesSize;
  private SurfaceFormats _SurfaceFormat;
  private int _LineBytesSize;
  private unsafe ModaCPP.CameraImage *_pCPPImage;
  private System.Drawing.Imaging.PixelFormat _GDIPixelFormat;
  /// <summary>
  /// Shared across instances and filled lazily in the constructor.
  /// </summary>
  private static Color[] _BWPalette = null;

  #region IDisposable Members

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
  }

  public void Dispose()
  {
	Dispose(true);
	GC.SuppressFinalize(this);
  }

  #endregion
}
}
