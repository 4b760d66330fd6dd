using System;
using Belrivel.CommonsManaged;

namespace ModaExample
{
	/// <summary>
	/// Connects to the MODA server of the computer given (localhost by default) and prints each
	/// robot with its devices, those of its sub robots included, and their classes.
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			string host = args.Length > 0 ? args[0] : "localhost";
			using (Moda.Connection connection = new Moda.Connection(true))
			{
				if (!connection.Connect(host))
					return 1;
				Console.WriteLine("Robot time: " + connection.GetTime() + " ms");
				foreach (string name in connection.GetRobotPHXsList())
				{
					Console.WriteLine(name);
					using (Moda.RobotPHX robot = connection.QueryRobotPHX(name))
					{
						foreach (string device in robot.GetEntitiesList(ActiveEntityClasses.Device, true))
						{
							using (Moda.Device d = robot.QueryDevice<Moda.Device>(device))
								Console.WriteLine("  " + device + " (" + d.GetClass() + ")");
						}
					}
				}
				connection.Disconnect();
			}
			return 0;
		}
	}
}
