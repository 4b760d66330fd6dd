/*
 * Drives the Moda client library against a real server process, which it starts once on a
 * generated scene of two robots. The scene's first robot has an arm sub robot, and the robots
 * carry motor, camera, servo, cylinder, gyro, radio and virtual devices. Every test instance
 * shares that server but opens its own Connection and disposes it afterwards. Orders sent through
 * device groups are checked by waiting for the matching line in the server's printed output.
 * Camera frames are also built by hand, over pinned byte arrays, to check the bits and bitmaps
 * that CameraImage gives for each surface format.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Belrivel.CommonsManaged;
using Moda;
using SurfaceFormats = Moda.SurfaceFormats;
using Xunit;

namespace Belrivel.Tests
{
	/// <summary>
	/// The stand-in of the simulation's MODA server, started once from the built tree on a file of
	/// two robots, one with a sub robot, and devices of several classes; its printed lines are kept.
	/// </summary>
	public class ModaServer
	{
		static ModaServer _Instance;

		public static ModaServer Instance
		{
			get
			{
				// Locking on the type means that test classes running in parallel still start only
				// one server process.
				lock (typeof(ModaServer))
				{
					if (_Instance == null)
						_Instance = new ModaServer();
					return _Instance;
				}
			}
		}

		readonly Process Server;
		readonly ConcurrentQueue<string> Printed = new ConcurrentQueue<string>();

		ModaServer()
		{
			// The server executable is looked for three folders above the test assembly's own
			// folder, under out/bin.
			string Bin = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ModaServer).Assembly.CodeBase).LocalPath), "..", "..", "..", "out", "bin");
			string File = Path.GetTempFileName();
			// Each scene line gives an entity class and its path. Paths under /Rover/Arm make Arm
			// a sub robot, and the later tests' expected lists follow this order.
			System.IO.File.WriteAllText(File, "# class path\nPhx /Rover\nCoreDeviceMotor /Rover/LeftWheel\nCoreDeviceImageSource /Rover/Camera\nPhx /Rover/Arm\n"
				+ "CoreDeviceServoMotor /Rover/Arm/Shoulder\nCoreDeviceServoMotor /Rover/Arm/Elbow\nCoreDeviceActuatingCylinder /Rover/Arm/Piston\n"
				+ "Phx /Walker\nGyroAndAccel /Walker/Gyro\nEmitterReceiver /Walker/Radio\nCoreDeviceVirtual /Walker/Brain\n");
			// Standard output is redirected so that every printed line can be captured.
			ProcessStartInfo i = new ProcessStartInfo("mono", Path.Combine(Bin, "ModaServer.exe") + " " + File);
			i.UseShellExecute = false;
			i.RedirectStandardOutput = true;
			Server = Process.Start(i);
			// The handler is attached before BeginOutputReadLine so that no early line is missed.
			// A null Data marks the end of the stream and is not queued.
			Server.OutputDataReceived += (s, e) => { if (e.Data != null) Printed.Enqueue(e.Data); };
			Server.BeginOutputReadLine();
			// The same handler runs on domain unload and on process exit, so the server does not
			// outlive the test run. HasExited guards against killing a process that has already
			// ended.
			EventHandler Stop = (s, e) => { if (!Server.HasExited) Server.Kill(); };
			AppDomain.CurrentDomain.DomainUnload += Stop;
			AppDomain.CurrentDomain.ProcessExit += Stop;
			// The constructor fails, and no instance is stored, if the server does not answer
			// within the limit or has already exited.
			Assert.True(Connection.WaitMODAServerIsRunningOnLocalhost(20000));
			Assert.False(Server.HasExited);
		}

		public string[] Lines
		{
			// Returns a snapshot of the queue, so lines printed later do not appear in an array
			// already taken.
			get { return Printed.ToArray(); }
		}

		/// <summary>
		/// Whether the server prints that line within a few seconds.
		/// </summary>
		public bool Prints(string Line)
		{
			// 100 tries with 50 ms between them give about five seconds before false.
			for (int i = 0; i < 100; i++)
			{
				if (Array.IndexOf(Lines, Line) >= 0)
					return true;
				Thread.Sleep(50);
			}
			return false;
		}
	}

	/// <summary>
	/// The Moda library (Belrivel.Moda) against the server stand-in, as a robot program uses it.
	/// </summary>
	public class ModaTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets a fresh, disconnected
		/// Connection over the shared server.
		/// </summary>
		readonly ModaServer Server = ModaServer.Instance;
		readonly Connection C = new Connection(false);

		public void Dispose()
		{
			C.Dispose();
		}

		RobotPHX Rover()
		{
			// Every test that needs a robot connects first, so the Connection starts each test
			// disconnected.
			Assert.True(C.Connect("localhost"));
			return C.QueryRobotPHX("/Rover");
		}

		[Fact]
		public void ConnectsAndDisconnectsAndAnUnknownComputerRefuses()
		{
			Assert.False(C.Connected);
			Assert.False(C.Connect("nohost.invalid"));
			Assert.True(C.Connect("localhost"));
			Assert.True(C.IsConnected());
			C.Disconnect();
			Assert.False(C.Connected);
		}

		[Fact]
		public void WaitsReachTheRobotTimeAndAPauseStopsTheClockUntilRun()
		{
			RobotPHX Robot = Rover();
			uint Start = C.GetTime();
			// WaitTime and Wait return the robot time reached, which must be at least the
			// requested target.
			Assert.True(C.WaitTime(Start + 100) >= Start + 100);
			uint Last = C.GetTime();
			Assert.True(C.Wait(50) >= Last + 50);
			Assert.True(Robot.Sleep(50) >= Last + 100);

			Assert.True(C.SimulationPause());
			uint Paused = Robot.GetTime();
			Thread.Sleep(200);
			// While paused, the robot clock must not move even after 200 ms of real time.
			Assert.Equal(Paused, C.GetTime());
			Assert.True(C.SimulationRun());
			// The server logs the robot time at which the pause happened, and this must equal the
			// paused reading.
			Assert.True(Server.Prints("PAUSE at " + Paused));
			Thread.Sleep(50);
			Assert.True(C.GetTime() > Paused);
		}

		[Fact]
		public void RobotsAreFoundByPathAndListTheirEntitiesWithOrWithoutTheSubRobots()
		{
			RobotPHX Robot = Rover();
			Assert.Equal(new[] { "/Rover", "/Walker" }, C.GetRobotPHXsList());
			RobotPHX Arm = Robot.QueryRobotPHX("Arm");
			Assert.Equal("/Rover/Arm", Arm.Name);
			Assert.Same(C, Arm.Connection);
			Assert.Null(C.QueryRobotPHX("/Nobody"));
			// A device path is not a robot, so the query returns null.
			Assert.Null(C.QueryRobotPHX("/Rover/LeftWheel"));
			// Without sub robots, only the devices directly on /Rover are listed. With them, the
			// sub robot's devices are added, named relative to /Rover as "Arm/...", in scene
			// order.
			Assert.Equal(new[] { "LeftWheel", "Camera" }, Robot.GetEntitiesList(ActiveEntityClasses.Device, false));
			Assert.Equal(new[] { "LeftWheel", "Camera", "Arm/Shoulder", "Arm/Elbow", "Arm/Piston" }, Robot.GetEntitiesList(ActiveEntityClasses.Device, true));
			// Filtering on the servo class leaves out the arm's cylinder.
			Assert.Equal(new[] { "Arm/Shoulder", "Arm/Elbow" }, Robot.GetEntitiesList(ActiveEntityClasses.CoreDeviceServoMotor, true));
		}

		[Fact]
		public void DevicesAreFoundByNameAndClassAndKeepTheirLastSystemError()
		{
			RobotPHX Robot = Rover();
			DeviceMotor Wheel = Robot.QueryCoreDeviceMotor("LeftWheel");
			Assert.Equal(ActiveEntityClasses.CoreDeviceMotor, Wheel.GetClass());
			Assert.Equal("LeftWheel", Wheel.Name);
			Assert.Same(Robot, Wheel.Robot);
			Assert.Equal(0, Wheel.GetLastSystemError());
			// A servo is not returned by a motor query, and an unknown name also gives null.
			Assert.Null(Robot.QueryCoreDeviceMotor("Arm/Shoulder"));
			Assert.Null(Robot.QueryCoreDeviceMotor("Nothing"));
			Assert.Equal(ActiveEntityClasses.CoreDeviceServoMotor, Robot.QueryDevice<Device>("Arm/Shoulder").GetClass());
			// A device made without a robot reports -3 and the class None.
			Assert.Equal(-3, new ExportableCoreDeviceMotor().GetLastSystemError());
			Assert.Equal(ActiveEntityClasses.None, new ExportableCoreDeviceMotor().GetClass());

			// An order that cannot reach the server leaves its system error in the device.
			DevicesGroupMotor Group = new DevicesGroupMotor(C);
			Assert.True(Group.AddDevice(Wheel));
			C.Disconnect();
			// Once disconnected, On fails, and the socket error is kept on the wheel until
			// ResetLastSystemError clears it.
			Assert.False(Group.On());
			Assert.Equal((int)SocketError.NotConnected, Wheel.GetLastSystemError());
			Wheel.ResetLastSystemError();
			Assert.Equal(0, Wheel.GetLastSystemError());
		}

		[Fact]
		public void GroupsTakeTheDevicesOfTheirClassOnceAndSendTheirOrders()
		{
			RobotPHX Robot = Rover();
			DeviceServoMotor Shoulder = Robot.QueryCoreDeviceServoMotor("Arm/Shoulder"), Elbow = Robot.QueryCoreDeviceServoMotor("Arm/Elbow");
			using (DevicesGroupServo Servos = new DevicesGroupServo(C))
			{
				Assert.Same(C, Servos.GetConnection());
				Assert.True(Servos.AddDevice(Shoulder));
				// A second add of the same device is refused, and so is a device of another class.
				Assert.False(Servos.AddDevice(Shoulder));
				Assert.False(Servos.AddDevice(Robot.QueryCoreDeviceMotor("LeftWheel")));
				Assert.True(Servos.AddDevice(Elbow));
				Assert.True(Servos.RemoveDevice(Elbow));
				Assert.False(Servos.RemoveDevice(Elbow));
				Assert.True(Servos.On());
				Assert.True(Servos.GoPositionDeg(90));
				Assert.True(Servos.GoPositionIndex(2, 0.5f));
				// A negative position index is refused.
				Assert.False(Servos.GoPositionIndex(-1));
				Assert.True(Server.Prints("/Rover/Arm/Shoulder ON"));
				// 90 degrees is sent as π/2 radians, rounded to float and printed in round-trip
				// invariant form, followed by -1.
				Assert.True(Server.Prints("/Rover/Arm/Shoulder GO " + ((float)(Math.PI / 2)).ToString("R", System.Globalization.CultureInfo.InvariantCulture) + " -1"));
				Assert.True(Server.Prints("/Rover/Arm/Shoulder GOINDEX 2 0.5"));
				Assert.DoesNotContain("/Rover/Arm/Elbow ON", Server.Lines);
			}
			using (DevicesGroupActuatingCylinder Cylinders = new DevicesGroupActuatingCylinder(C))
			{
				Assert.True(Cylinders.AddDevice(Robot.QueryCoreDeviceActuatingCylinder("Arm/Piston")));
				Assert.True(Cylinders.GoPosition(0.25f, 0.5f));
				Assert.True(Cylinders.Off());
				Assert.True(Server.Prints("/Rover/Arm/Piston GO 0.25 0.5"));
				Assert.True(Server.Prints("/Rover/Arm/Piston OFF"));
			}
		}

		/// <summary>
		/// A group disposed of has no native group left: its orders fail and a second Dispose frees
		/// nothing.
		/// </summary>
		[Fact]
		public void ADisposedGroupTakesNoDeviceAndCanBeDisposedAgain()
		{
			DeviceMotor Wheel = Rover().QueryCoreDeviceMotor("LeftWheel");
			// Three different group classes are disposed before use, so the expectations cannot
			// depend on the group's device class.
			foreach (DevicesGroup Group in new DevicesGroup[] { new DevicesGroupDistance(C), new DevicesGroupAccelGyro(C), new DevicesGroupMotor(C) })
			{
				Group.Dispose();
				Assert.False(Group.AddDevice(Wheel));
				Assert.False(Group.On());
				Group.Dispose();
			}
		}

		[Fact]
		public void CameraSettingsAreReadAndSet()
		{
			DeviceCamera Camera = Rover().QueryCoreDeviceCamera("Camera");
			DeviceCameraSettings Settings = Camera.CameraSettings;
			Assert.True(Settings.Valid);
			// The camera's settings as first read from the server: 320 by 240, zoom 1, B8G8R8.
			Assert.Equal(new object[] { 320, 240, 1.0f, SurfaceFormats.B8G8R8 }, new object[] { Settings.HorizontalResolution, Settings.VerticalResolution, Settings.ZoomFactor, Settings.Format });
			Settings.HorizontalResolution = 640;
			Settings.VerticalResolution = 480;
			Settings.ZoomFactor = 2.5f;
			Settings.Format = SurfaceFormats.X8R8G8B8;
			// Assigning the whole settings object sends it, and reading again checks that the
			// server kept every field.
			Camera.CameraSettings = Settings;
			Settings = Camera.CameraSettings;
			Assert.Equal(new object[] { 640, 480, 2.5f, SurfaceFormats.X8R8G8B8 }, new object[] { Settings.HorizontalResolution, Settings.VerticalResolution, Settings.ZoomFactor, Settings.Format });
			C.Disconnect();
			// With no connection, the settings come back marked not valid.
			Assert.False(Camera.CameraSettings.Valid);
		}

		// A valid native frame of dx x dy pixels, its lines LineSize bytes apart, on Size bytes at pBits.
		static unsafe ModaCPP.CameraImage NativeFrame(int dx, int dy, int LineSize, _eSurfaceFormats Format, byte* pBits, int Size)
		{
			// The frame keeps only the pointer, so callers must keep the bytes pinned for as long
			// as a CameraImage built on it is in use.
			ModaCPP.CameraImage Frame = new ModaCPP.CameraImage();
			Frame._bValid = true;
			Frame._dx = dx;
			Frame._dy = dy;
			Frame._cbLineSize = LineSize;
			Frame._cbBytesSize = Size;
			Frame._Format = (int)Format;
			Frame._pbMask = pBits;
			return Frame;
		}

		/// <summary>
		/// A 3x2 luminance frame, its lines 4 bytes apart, with or without its own palette.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public unsafe void ACameraImageGivesTheBitsAndABitmapOfANativeFrame(bool OwnPalette)
		{
			// Rows are 4 bytes apart, so row 0 is 0, 100, 200 and row 1 is 50, 150, 250, each
			// followed by one padding byte.
			byte[] Bits = { 0, 100, 200, 0, 50, 150, 250, 0 };
			// The palette maps i to red i, green 255-i and blue 7, so it is easy to tell apart
			// from the grey ramp.
			_Color* Palette = stackalloc _Color[256];
			for (int i = 0; i < 256; i++)
			{
				Palette[i].bRed = (byte)i;
				Palette[i].bGreen = (byte)(255 - i);
				Palette[i].bBlue = 7;
			}
			fixed (byte* pBits = Bits)
			{
				ModaCPP.CameraImage Frame = NativeFrame(3, 2, 4, _eSurfaceFormats.FORMAT_LUMINANCE8, pBits, Bits.Length);
				Frame._bPalette = OwnPalette;
				Frame._PaletteRGBQUAD = Palette;
				CameraImage Image = new CameraImage(&Frame);
				Assert.Equal(SurfaceFormats.BW8, Image.SurfaceFormat);
				Assert.Equal(Bits, Image.ImageBits);
				using (Bitmap b = Image.ImageBitmap)
				{
					Assert.Equal(new Size(3, 2), b.Size);
					// Pixel (2,1) is byte 4+2=6, value 250: red 250, green 5, blue 7 through the
					// palette, or grey 250 without it.
					Color Expected = OwnPalette ? Color.FromArgb(250, 5, 7) : Color.FromArgb(250, 250, 250);
					Assert.Equal(Expected.ToArgb(), b.GetPixel(2, 1).ToArgb());
					// Pixel (1,0) is byte 1, value 100, which gives (100, 155, 7) through the
					// palette or grey 100 without it.
					Assert.Equal(OwnPalette ? Color.FromArgb(100, 155, 7).ToArgb() : Color.FromArgb(100, 100, 100).ToArgb(), b.GetPixel(1, 0).ToArgb());
				}
			}
		}

		/// <summary>
		/// A frame that is not valid, and one in R8G8B8 that GDI+ has no format for, give no bitmap,
		/// and displaying them draws nothing.
		/// </summary>
		[Fact]
		public unsafe void AFrameWithNoBitmapFormatGivesNoBitmap()
		{
			// Twelve bytes hold two lines of 6 bytes, two R8G8B8 pixels each. The default
			// CameraImage struct has its valid flag false.
			byte[] Bits = new byte[12];
			ModaCPP.CameraImage Invalid = new ModaCPP.CameraImage();
			fixed (byte* pBits = Bits)
			{
				ModaCPP.CameraImage Frame = NativeFrame(2, 2, 6, _eSurfaceFormats.FORMAT_R8G8B8, pBits, Bits.Length);
				using (Bitmap Target = new Bitmap(4, 4))
				using (Graphics g = Graphics.FromImage(Target))
				{
					foreach (CameraImage Image in new[] { new CameraImage(&Invalid), new CameraImage(&Frame) })
					{
						Assert.Null(Image.ImageBitmap);
						// Display is called on frames that have no bitmap, so it must return
						// without throwing.
						Image.Display(g, 0, 0);
					}
				}
			}
		}

		/// <summary>
		/// A 2x2 frame of 24 or 32 bits (or 24 bits padded to 32), its lines 8 bytes apart: the
		/// bitmap has no palette to set and takes the frame's pixels.
		/// </summary>
		[Theory]
		[InlineData(_eSurfaceFormats.FORMAT_B8G8R8, 3)]
		[InlineData(_eSurfaceFormats.FORMAT_B8G8R8A8, 4)]
		[InlineData(_eSurfaceFormats.FORMAT_B8G8R8X8, 4)]
		public unsafe void AFrameOf24Or32BitsGivesABitmapOfItsPixels(_eSurfaceFormats Format, int PixelSize)
		{
			Color[] Pixels = { Color.FromArgb(10, 20, 30), Color.FromArgb(40, 50, 60), Color.FromArgb(70, 80, 90), Color.FromArgb(200, 150, 100) };
			byte[] Bits = new byte[16];
			for (int i = 0; i < 4; i++)
			{
				// The offset is row×8 plus column×pixel size. For example, i=3 with 4-byte pixels
				// gives 8+4=12, so bytes 12 to 15 are used.
				int o = i / 2 * 8 + i % 2 * PixelSize;
				Bits[o] = Pixels[i].B;
				Bits[o + 1] = Pixels[i].G;
				Bits[o + 2] = Pixels[i].R;
				if (PixelSize == 4)
					Bits[o + 3] = 255;
			}
			fixed (byte* pBits = Bits)
			{
				ModaCPP.CameraImage Frame = NativeFrame(2, 2, 8, Format, pBits, Bits.Length);
				using (Bitmap b = new CameraImage(&Frame).ImageBitmap)
				{
					Assert.Equal(new Size(2, 2), b.Size);
					for (int i = 0; i < 4; i++)
						Assert.Equal(Pixels[i].ToArgb(), b.GetPixel(i % 2, i / 2).ToArgb());
				}
			}
		}
	}
}
