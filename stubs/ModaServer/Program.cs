// Stand-in for the simulation's MODA server: the simulation itself is not rebuilt. It listens on
// 127.0.0.1:13000 and serves the robots and devices of the text file named on its command line,
// one "<class> <path>" a line (a class of ActiveEntityClasses; a robot is a Phx, and the entities
// under its path are its devices and sub robots), with a clock that runs from the start and
// pauses, the orders of device groups, which it prints, and the settings of its cameras.
// The protocol is Moda's: one line of tab-separated fields a request, answered by "OK" and its
// fields or by "ERR" and why.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Belrivel.CommonsManaged;

class Program
{
	static Dictionary<string, ActiveEntityClasses> Entities = new Dictionary<string, ActiveEntityClasses>();
	// The entities' paths, in the file's order.
	static List<string> Paths = new List<string>();
	static Dictionary<string, string[]> CameraSettings = new Dictionary<string, string[]>();
	static Stopwatch Clock = new Stopwatch();

	static void Main(string[] args)
	{
		foreach (string line in File.ReadAllLines(args[0]))
		{
			string[] fields = line.Trim().Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (fields.Length == 2 && !line.StartsWith("#"))
			{
				Paths.Add(fields[1].Trim());
				Entities[fields[1].Trim()] = (ActiveEntityClasses)Enum.Parse(typeof(ActiveEntityClasses), fields[0]);
			}
		}
		TcpListener listener = new TcpListener(IPAddress.Loopback, 13000);
		listener.Start();
		Clock.Start();
		Console.WriteLine("MODA server on 127.0.0.1:13000, " + Paths.Count + " entities");
		while (true)
		{
			Thread client = new Thread(Serve);
			client.IsBackground = true;
			client.Start(listener.AcceptTcpClient());
		}
	}

	static void Serve(object Client)
	{
		using (TcpClient client = (TcpClient)Client)
		{
			StreamReader reader = new StreamReader(client.GetStream());
			StreamWriter writer = new StreamWriter(client.GetStream());
			writer.NewLine = "\n";
			writer.AutoFlush = true;
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
					writer.WriteLine(Answer(line.Split('\t')));
			}
			catch (IOException)
			{
			}
		}
	}

	static uint Time()
	{
		lock (Clock)
			return (uint)Clock.ElapsedMilliseconds;
	}

	static bool IsRobot(string Path)
	{
		return Entities.ContainsKey(Path) && Entities[Path] == ActiveEntityClasses.Phx;
	}

	// The robot whose entity it is: the nearest robot above it.
	static string Owner(string Path)
	{
		int slash = Path.LastIndexOf('/');
		if (slash <= 0)
			return null;
		string parent = Path.Substring(0, slash);
		return IsRobot(parent) ? parent : Owner(parent);
	}

	static string Answer(string[] Request)
	{
		List<string> answer = new List<string>();
		answer.Add("OK");
		switch (Request[0])
		{
			case "TIME":
			case "WAIT":
				while (Request[0] == "WAIT" && Time() < uint.Parse(Request[1]))
					Thread.Sleep(1);
				answer.Add(Time().ToString(CultureInfo.InvariantCulture));
				break;
			case "PAUSE":
			case "RUN":
				lock (Clock)
				{
					if (Request[0] == "PAUSE")
						Clock.Stop();
					else
						Clock.Start();
				}
				Console.WriteLine(Request[0] + " at " + Time());
				break;
			case "ROBOTS":
				foreach (string path in Paths)
					if (IsRobot(path) && Owner(path) == null)
						answer.Add(path);
				break;
			case "ROBOT":
				if (!IsRobot(Request[1]))
					return "ERR\tno robot " + Request[1];
				break;
			case "ENTITIES":
				// The devices and sub robots of the robot, or of its whole tree when recursing.
				uint filter = uint.Parse(Request[2]);
				foreach (string path in Paths)
					if (path.StartsWith(Request[1] + "/") && (Request[3] == "1" || Owner(path) == Request[1])
						&& Tools.IsAcceptableActiveEntityClass((uint)Entities[path], filter))
						answer.Add(path.Substring(Request[1].Length + 1));
				break;
			case "DEVICE":
				if (!Entities.ContainsKey(Request[1]) || IsRobot(Request[1]))
					return "ERR\tno device " + Request[1];
				return "OK\t" + (uint)Entities[Request[1]];
			case "ORDER":
				// Request[1] is the order, the others the devices that it goes to.
				string[] order = Request[1].Split(' ');
				if (order[0] == "GOINDEX" && int.Parse(order[1]) < 0)
					return "ERR\tno position " + order[1];
				for (int i = 2; i < Request.Length; i++)
					if (!Entities.ContainsKey(Request[i]))
						return "ERR\tno device " + Request[i];
				for (int i = 2; i < Request.Length; i++)
					Console.WriteLine(Request[i] + " " + Request[1]);
				break;
			case "CAMERA":
			case "SETCAMERA":
				if (!Entities.ContainsKey(Request[1]) || Entities[Request[1]] != ActiveEntityClasses.CoreDeviceImageSource)
					return "ERR\tno camera " + Request[1];
				lock (CameraSettings)
				{
					// Width, height, zoom factor and format (B8G8R8).
					if (!CameraSettings.ContainsKey(Request[1]))
						CameraSettings[Request[1]] = new string[] { "320", "240", "1", "5" };
					if (Request[0] == "SETCAMERA")
					{
						CameraSettings[Request[1]] = new string[] { Request[2], Request[3], Request[4], Request[5] };
						Console.WriteLine(Request[1] + " camera " + string.Join(" ", CameraSettings[Request[1]]));
					}
					answer.AddRange(CameraSettings[Request[1]]);
				}
				break;
			default:
				return "ERR\tunknown request " + Request[0];
		}
		return string.Join("\t", answer.ToArray());
	}
}
