// Stand-in for the native Direct3D 9 renderer that Belrivel.CStoCPP3D drives (nmRender, nmPrimaryDeviceSurface),
// its module helpers (_Module) and the CRT heap (_memory_manager). A renderer is not rebuilt here:
// this keeps the state that the bridge asks for, in unmanaged memory as the native objects are,
// and draws nothing.
using System;
using System.Runtime.InteropServices;

public static unsafe class _memory_manager
{
	public static void* malloc(uint size)
	{
		return (void*)Marshal.AllocHGlobal((IntPtr)size);
	}

	public static void free(void* p)
	{
		Marshal.FreeHGlobal((IntPtr)p);
	}
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct nmPrimaryDeviceSurface
{
	int _hWnd;
	bool _bPresentImmediate;

	/// <summary>A surface needs the window it presents into.</summary>
	public bool Test()
	{
		return _hWnd != 0;
	}

	public void SetPresentImmediate(bool bPresentImmediate)
	{
		_bPresentImmediate = bPresentImmediate;
	}

	internal static nmPrimaryDeviceSurface* Create(int hwnd)
	{
		nmPrimaryDeviceSurface* p = (nmPrimaryDeviceSurface*)_memory_manager.malloc((uint)sizeof(nmPrimaryDeviceSurface));
		p->_hWnd = hwnd;
		p->_bPresentImmediate = false;
		return p;
	}
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct nmRender
{
	nmPrimaryDeviceSurface* _pPrimarySurface;
	long _NodesCount;

	public static nmRender* Create()
	{
		nmRender* p = (nmRender*)_memory_manager.malloc((uint)sizeof(nmRender));
		p->_pPrimarySurface = null;
		p->_NodesCount = 0;
		return p;
	}

	/// <summary>The device is made with the primary surface, which replaces any earlier one.</summary>
	public nmPrimaryDeviceSurface* CreatePrimaryDeviceSurface(int hwnd)
	{
		if (_pPrimarySurface != null)
		{
			_memory_manager.free(_pPrimarySurface);
		}
		_pPrimarySurface = nmPrimaryDeviceSurface.Create(hwnd);
		return _pPrimarySurface;
	}

	/// <summary>Each node gets the next number, from 1.</summary>
	public long CreateNode()
	{
		return ++_NodesCount;
	}

	/// <summary>
	/// The device is usable, and its surface can be read back, once the primary surface is made.
	/// </summary>
	public bool CheckDevice(ref uint canSaveAccess)
	{
		bool ready = _pPrimarySurface != null && _pPrimarySurface->Test();
		canSaveAccess = ready ? 1u : 0u;
		return ready;
	}

	/// <summary>A reset keeps the surface of the same window.</summary>
	public void ResetDevice()
	{
	}
}

public static unsafe class _Module
{
	/// <summary>A process here already writes to its terminal.</summary>
	public static void AllocConsole()
	{
	}

	public static void StringAssign(pelravik.lib.String* pDest, char* chars, int length)
	{
		NativeString.Assign(pDest, chars, length);
	}

	public static void StringCopy(pelravik.lib.String* pDest, pelravik.lib.String* pSource)
	{
		NativeString.Copy(pDest, pSource);
	}

	public static void StringDestruct(pelravik.lib.String* s)
	{
		NativeString.Destruct(s);
	}
}
