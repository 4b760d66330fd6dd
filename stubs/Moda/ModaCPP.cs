// Stand-in for the native Moda client library (ModaCPP) that Belrivel.Moda wraps: the functions of its
// module (Module1), its objects (ModaCPP.*) in unmanaged memory, and the Win32 and image types that
// Belrivel.Moda reads. It talks to the simulation's MODA server over TCP, port 13000: one line of
// tab-separated fields per request, and one per answer, "OK" and its fields or "ERR" and why.
// Compiled into Belrivel.Moda.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Belrivel.CommonsManaged;

// Belrivel.Moda's files name this library but use nothing of it.
namespace Labters
{
}

public struct _RTL_CRITICAL_SECTION
{
	// The object locked, held by a GC handle.
	public IntPtr _hLock;
}

// An entry of a palette, as in a Windows RGBQUAD.
public struct _Color
{
	public byte bBlue, bGreen, bRed;
}

// The native formats have the numbers of Belrivel.Moda's SurfaceFormats where both name the same layout.
public enum _eSurfaceFormats
{
	FORMAT_B8G8R8A8 = 1,
	FORMAT_R8G8B8 = 2,
	FORMAT_LUMINANCE8 = 3,
	FORMAT_B8G8R8 = 5,
	FORMAT_B8G8R8X8 = 6,
	FORMAT_EXPORT_LUMINANCE = 7,
}

namespace ModaCPP
{
	public struct Connection
	{
		public _RTL_CRITICAL_SECTION _CritSec;
		// The Client, held by a GC handle.
		internal IntPtr _hClient;
	}

	public unsafe struct RobotPHX
	{
		internal Connection* _pConnection;
		internal IntPtr _Path;
	}

	public unsafe struct Device
	{
		public uint _Class;
		public int _errCodeLastSystemError;
		internal Connection* _pConnection;
		internal IntPtr _Path;
	}

	public unsafe struct DevicesGroup
	{
		internal Connection* _pConnection;
		// The class of the devices that the group takes.
		internal uint _Class;
		// The List<IntPtr> of its ModaCPP.Device*, held by a GC handle.
		internal IntPtr _hDevices;
	}

	// The groups of each kind begin with their DevicesGroup.
	public struct DevicesGroupActuatingCylinder { DevicesGroup _Group; }
	public struct DevicesGroupServo { DevicesGroup _Group; }
	public struct DevicesGroupAccelGyro { DevicesGroup _Group; }
	public struct DevicesGroupContact { DevicesGroup _Group; }
	public struct DevicesGroupDistance { DevicesGroup _Group; }
	public struct DevicesGroupMotor { DevicesGroup _Group; }
	public struct DevicesGroupSurfaceMotion { DevicesGroup _Group; }

	// A frame of a camera: its bits (_pbMask, _cbLineSize bytes a line) and its palette.
	public unsafe struct CameraImage
	{
		public bool _bValid;
		public int _dx, _dy, _cbBytesSize, _Format, _cbLineSize;
		public byte* _pbMask;
		public bool _bPalette;
		public _Color* _PaletteRGBQUAD;
		// The device context that the frame is drawn into.
		public void* _hDC;
	}

	// The managed half of a connection: its socket to the MODA server.
	internal class Client
	{
		bool _bConsoleMessages;
		TcpClient _Socket;
		StreamReader _Reader;
		StreamWriter _Writer;
		// The last robot time that the server gave.
		public uint LastTime;
		// The socket error of the last request, 0 when the server answered it.
		public int LastSystemError;

		public Client(bool bConsoleMessages)
		{
			_bConsoleMessages = bConsoleMessages;
		}

		void Message(string Text)
		{
			if (_bConsoleMessages)
				Console.WriteLine("MODA connection: " + Text);
		}

		public bool Connect(string Host)
		{
			Disconnect();
			try
			{
				_Socket = new TcpClient(Host, Module1.Port);
			}
			catch (SocketException e)
			{
				Message("unable to connect to " + Host + ": " + e.Message);
				return false;
			}
			_Reader = new StreamReader(_Socket.GetStream());
			_Writer = new StreamWriter(_Socket.GetStream());
			_Writer.NewLine = "\n";
			_Writer.AutoFlush = true;
			Message("connected to " + Host);
			return true;
		}

		public bool Connected
		{
			get { return _Socket != null; }
		}

		public void Disconnect()
		{
			if (_Socket != null)
			{
				_Socket.Close();
				_Socket = null;
				Message("disconnected");
			}
		}

		// Returns the fields of the answer after "OK", or null when the server refused or did not
		// answer. A lost server closes the connection.
		public string[] Request(params object[] Fields)
		{
			lock (this)
			{
				string answer = null;
				try
				{
					if (_Socket == null)
						throw new SocketException((int)SocketError.NotConnected);
					_Writer.WriteLine(string.Join("\t", Fields));
					answer = _Reader.ReadLine();
					if (answer == null)
						throw new SocketException((int)SocketError.ConnectionReset);
					LastSystemError = 0;
				}
				catch (Exception e) when (e is IOException || e is SocketException)
				{
					SocketException error = (e as SocketException) ?? (e.InnerException as SocketException);
					LastSystemError = error != null ? error.ErrorCode : (int)SocketError.ConnectionReset;
					if (_Socket != null && !_Socket.Client.Connected)
						Disconnect();
					return null;
				}
				string[] fields = answer.Split('\t');
				if (fields[0] != "OK")
					return null;
				string[] values = new string[fields.Length - 1];
				Array.Copy(fields, 1, values, 0, values.Length);
				return values;
			}
		}

		// Asks for the robot time; on a failure the last one stays.
		public uint Time(params object[] Fields)
		{
			string[] answer = Request(Fields);
			if (answer != null)
				LastTime = uint.Parse(answer[0]);
			return LastTime;
		}
	}
}

public static unsafe class Module1
{
	public const int Port = 13000;

	// Counts the images copied, for CameraImage's collections.
	public static int fv;

	public static void* @new(uint Size)
	{
		return (void*)Marshal.AllocHGlobal((int)Size);
	}

	public static void delete(void* p)
	{
		Marshal.FreeHGlobal((IntPtr)p);
	}

	// Copies Count bytes from Source to Destination.
	public static void kt(void* Source, void* Destination, uint Count)
	{
		Buffer.MemoryCopy(Source, Destination, Count, Count);
	}

	public static void EnterCriticalSection(_RTL_CRITICAL_SECTION* pCriticalSection)
	{
		Monitor.Enter(GCHandle.FromIntPtr(pCriticalSection->_hLock).Target);
	}

	public static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* pCriticalSection)
	{
		Monitor.Exit(GCHandle.FromIntPtr(pCriticalSection->_hLock).Target);
	}

	public static void ja(pelravik.lib.String* pDest, pelravik.lib.String* pSource)
	{
		NativeString.Copy(pDest, pSource);
	}

	public static void kq(pelravik.lib.String* s)
	{
		NativeString.Destruct(s);
	}

	// Connection

	static IntPtr NewHandle(object Target)
	{
		return GCHandle.ToIntPtr(GCHandle.Alloc(Target));
	}

	static ModaCPP.Client Client(ModaCPP.Connection* p)
	{
		return (ModaCPP.Client)GCHandle.FromIntPtr(p->_hClient).Target;
	}

	// The native constructor: the connection starts disconnected.
	public static ModaCPP.Connection* ok(ModaCPP.Connection* p, bool bEnableConnectionConsoleMessages)
	{
		p->_CritSec._hLock = NewHandle(new object());
		p->_hClient = NewHandle(new ModaCPP.Client(bEnableConnectionConsoleMessages));
		return p;
	}

	public static void DestructConnection(ModaCPP.Connection* p)
	{
		Client(p).Disconnect();
		GCHandle.FromIntPtr(p->_hClient).Free();
		GCHandle.FromIntPtr(p->_CritSec._hLock).Free();
	}

	public static bool Connect(ModaCPP.Connection* p, string Host)
	{
		return Client(p).Connect(Host);
	}

	public static bool kt(ModaCPP.Connection* p)
	{
		return Client(p).Connected;
	}

	public static void ku(ModaCPP.Connection* p)
	{
		Client(p).Disconnect();
	}

	public static uint oq(ModaCPP.Connection* p)
	{
		return Client(p).Time("TIME");
	}

	public static uint os(ModaCPP.Connection* p, uint TimeToWait)
	{
		return Client(p).Time("WAIT", TimeToWait);
	}

	public static uint ot(ModaCPP.Connection* p, uint DelayToWait)
	{
		return Client(p).Time("WAIT", Client(p).LastTime + DelayToWait);
	}

	public static bool ou(ModaCPP.Connection* p)
	{
		return Client(p).Request("PAUSE") != null;
	}

	public static bool ov(ModaCPP.Connection* p)
	{
		return Client(p).Request("RUN") != null;
	}

	// Waits until a MODA server on this computer accepts connections (or refuses them, when not
	// Running), for up to Timeout milliseconds.
	static bool WaitLocalServer(uint Timeout, bool Running)
	{
		DateTime end = DateTime.Now.AddMilliseconds(Timeout);
		while (true)
		{
			bool accepts = true;
			try
			{
				new TcpClient("localhost", Port).Close();
			}
			catch (SocketException)
			{
				accepts = false;
			}
			if (accepts == Running)
				return true;
			if (DateTime.Now >= end)
				return false;
			Thread.Sleep(100);
		}
	}

	public static bool ol(uint Timeout)
	{
		return WaitLocalServer(Timeout, true);
	}

	public static bool om(uint Timeout)
	{
		return WaitLocalServer(Timeout, false);
	}

	public static string[] GetRobotPHXsList(ModaCPP.Connection* p)
	{
		return Client(p).Request("ROBOTS") ?? new string[0];
	}

	// Robots

	public static ModaCPP.RobotPHX* QueryRobotPHX(ModaCPP.Connection* p, string Name)
	{
		if (Client(p).Request("ROBOT", Name) == null)
			return null;
		ModaCPP.RobotPHX* pPhx = (ModaCPP.RobotPHX*)@new((uint)sizeof(ModaCPP.RobotPHX));
		pPhx->_pConnection = p;
		pPhx->_Path = Marshal.StringToHGlobalUni(Name);
		return pPhx;
	}

	public static void DestructRobotPHX(ModaCPP.RobotPHX* pPhx)
	{
		Marshal.FreeHGlobal(pPhx->_Path);
	}

	public static uint pg(ModaCPP.RobotPHX* pPhx)
	{
		return oq(pPhx->_pConnection);
	}

	public static uint ph(ModaCPP.RobotPHX* pPhx, uint TimeToWait)
	{
		return os(pPhx->_pConnection, TimeToWait);
	}

	public static uint pi(ModaCPP.RobotPHX* pPhx, uint DelayToWait)
	{
		return ot(pPhx->_pConnection, DelayToWait);
	}

	// The names are relative to the robot.
	public static string[] GetEntitiesList(ModaCPP.RobotPHX* pPhx, uint Class, bool Recurse)
	{
		return Client(pPhx->_pConnection).Request("ENTITIES", Marshal.PtrToStringUni(pPhx->_Path), Class, Recurse ? 1 : 0) ?? new string[0];
	}

	// Returns the device of the given name in the robot when its class is acceptable for Class
	// (any class for 0), else null.
	public static ModaCPP.Device* QueryDevice(ModaCPP.RobotPHX* pPhx, string Name, uint Class)
	{
		string path = Marshal.PtrToStringUni(pPhx->_Path) + "/" + Name;
		string[] answer = Client(pPhx->_pConnection).Request("DEVICE", path);
		if (answer == null)
			return null;
		uint deviceClass = uint.Parse(answer[0]);
		if (Class != 0 && !Tools.IsAcceptableActiveEntityClass(deviceClass, Class))
			return null;
		ModaCPP.Device* pDevice = (ModaCPP.Device*)@new((uint)sizeof(ModaCPP.Device));
		pDevice->_Class = deviceClass;
		pDevice->_errCodeLastSystemError = 0;
		pDevice->_pConnection = pPhx->_pConnection;
		pDevice->_Path = Marshal.StringToHGlobalUni(path);
		return pDevice;
	}

	public static void DestructDevice(ModaCPP.Device* pDevice)
	{
		Marshal.FreeHGlobal(pDevice->_Path);
	}

	static string[] DeviceRequest(ModaCPP.Device* pDevice, params object[] Fields)
	{
		if (pDevice == null)
			return null;
		ModaCPP.Client client = Client(pDevice->_pConnection);
		string[] answer = client.Request(Fields);
		pDevice->_errCodeLastSystemError = client.LastSystemError;
		return answer;
	}

	static string DevicePath(ModaCPP.Device* pDevice)
	{
		return pDevice == null ? null : Marshal.PtrToStringUni(pDevice->_Path);
	}

	// Cameras

	public static bool GetCameraSettings(ModaCPP.Device* pDevice, out int dx, out int dy, out float ZoomFactor, out int Format)
	{
		string[] answer = DeviceRequest(pDevice, "CAMERA", DevicePath(pDevice));
		bool valid = answer != null;
		if (!valid)
			answer = new string[] { "0", "0", "1", "-1" };
		dx = int.Parse(answer[0]);
		dy = int.Parse(answer[1]);
		ZoomFactor = float.Parse(answer[2], CultureInfo.InvariantCulture);
		Format = int.Parse(answer[3]);
		return valid;
	}

	public static bool SetCameraSettings(ModaCPP.Device* pDevice, int dx, int dy, float ZoomFactor, int Format)
	{
		return DeviceRequest(pDevice, "SETCAMERA", DevicePath(pDevice), dx, dy, Number(ZoomFactor), Format) != null;
	}

	// Groups

	public static ModaCPP.DevicesGroup* NewDevicesGroup(ModaCPP.Connection* p, uint Class)
	{
		ModaCPP.DevicesGroup* pGroup = (ModaCPP.DevicesGroup*)@new((uint)sizeof(ModaCPP.DevicesGroup));
		pGroup->_pConnection = p;
		pGroup->_Class = Class;
		pGroup->_hDevices = NewHandle(new List<IntPtr>());
		return pGroup;
	}

	static List<IntPtr> Devices(ModaCPP.DevicesGroup* pGroup)
	{
		return (List<IntPtr>)GCHandle.FromIntPtr(pGroup->_hDevices).Target;
	}

	// Takes a device of the group's class that it does not hold yet.
	public static bool mj(ModaCPP.DevicesGroup* pGroup, ModaCPP.Device* pDevice)
	{
		if (pDevice == null || !Tools.IsAcceptableActiveEntityClass(pDevice->_Class, pGroup->_Class) || Devices(pGroup).Contains((IntPtr)pDevice))
			return false;
		Devices(pGroup).Add((IntPtr)pDevice);
		return true;
	}

	public static bool mk(ModaCPP.DevicesGroup* pGroup, ModaCPP.Device* pDevice)
	{
		return Devices(pGroup).Remove((IntPtr)pDevice);
	}

	// Sends an order to every device of the group; a system error goes to each device.
	static bool Order(void* p, string Text)
	{
		ModaCPP.DevicesGroup* pGroup = (ModaCPP.DevicesGroup*)p;
		List<object> fields = new List<object>();
		fields.Add("ORDER");
		fields.Add(Text);
		foreach (IntPtr pDevice in Devices(pGroup))
			fields.Add(DevicePath((ModaCPP.Device*)pDevice));
		ModaCPP.Client client = Client(pGroup->_pConnection);
		bool done = client.Request(fields.ToArray()) != null;
		foreach (IntPtr pDevice in Devices(pGroup))
			((ModaCPP.Device*)pDevice)->_errCodeLastSystemError = client.LastSystemError;
		return done;
	}

	static string Number(float Value)
	{
		return Value.ToString("R", CultureInfo.InvariantCulture);
	}

	public static bool ml(ModaCPP.DevicesGroup* pGroup)
	{
		return Order(pGroup, "ON");
	}

	public static bool mm(ModaCPP.DevicesGroup* pGroup)
	{
		return Order(pGroup, "OFF");
	}

	// A speed of -1 is the maximum speed.
	public static bool mw(ModaCPP.DevicesGroupActuatingCylinder* pGroup, float Position, float Speed = -1)
	{
		return Order(pGroup, "GO " + Number(Position) + " " + Number(Speed));
	}

	public static bool my(ModaCPP.DevicesGroupActuatingCylinder* pGroup, int Index, float Speed = -1)
	{
		return Order(pGroup, "GOINDEX " + Index + " " + Number(Speed));
	}

	public static bool nt(ModaCPP.DevicesGroupServo* pGroup, float Rad, float SpeedRadPerSec = -1)
	{
		return Order(pGroup, "GO " + Number(Rad) + " " + Number(SpeedRadPerSec));
	}

	public static bool nv(ModaCPP.DevicesGroupServo* pGroup, int Index, float SpeedRadPerSec = -1)
	{
		return Order(pGroup, "GOINDEX " + Index + " " + Number(SpeedRadPerSec));
	}

	public static bool nx(ModaCPP.DevicesGroupServo* pGroup, float Deg, float SpeedDegPerSec = -1)
	{
		float radPerDeg = (float)(Math.PI / 180);
		return nt(pGroup, Deg * radPerDeg, SpeedDegPerSec < 0 ? -1 : SpeedDegPerSec * radPerDeg);
	}

	// The native destructors of the groups.
	static void DestructGroup(void* p)
	{
		GCHandle.FromIntPtr(((ModaCPP.DevicesGroup*)p)->_hDevices).Free();
	}

	public static void mv(ModaCPP.DevicesGroupActuatingCylinder* p) { DestructGroup(p); }
	public static void ns(ModaCPP.DevicesGroupServo* p) { DestructGroup(p); }
	public static void mp(ModaCPP.DevicesGroupAccelGyro* p) { DestructGroup(p); }
	public static void nd(ModaCPP.DevicesGroupContact* p) { DestructGroup(p); }
	public static void nh(ModaCPP.DevicesGroupDistance* p) { DestructGroup(p); }
	public static void nk(ModaCPP.DevicesGroupMotor* p) { DestructGroup(p); }
	public static void od(ModaCPP.DevicesGroupSurfaceMotion* p) { DestructGroup(p); }

	public static void* ks(ModaCPP.CameraImage* pImage)
	{
		return pImage->_hDC;
	}
}
