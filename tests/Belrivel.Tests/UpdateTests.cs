using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Belrivel.Tests
{
	/// <summary>
	/// Update.StartUpdate (Belrivel.Update) against Debian's pyftpdlib on port 21 of this machine, which the
	/// name files.example reaches through the hosts file (.ci/run sets it), with the account of this
	/// assembly's settings (App.config).
	/// </summary>
	public class UpdateTests
	{
		static string StartUpdate()
		{
			TextWriter Out = Console.Out;
			StringWriter Printed = new StringWriter();
			Console.SetOut(Printed);
			try
			{
				Belrivel.Update.Update.StartUpdate();
			}
			finally
			{
				Console.SetOut(Out);
			}
			return Printed.ToString();
		}

		[Fact]
		public void StartUpdatePrintsThePageOfTheFtpServerOrTheError()
		{
			Assert.Contains("WebException", StartUpdate());

			string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(Path.Combine(Root, "belrivel"));
			File.WriteAllText(Path.Combine(Root, "belrivel", "search.htm"), "<html>Version 2.1 é</html>");
			ProcessStartInfo i = new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 21 -u tester -P secret -d " + Root);
			i.UseShellExecute = false;
			i.RedirectStandardError = true;
			using (Process Server = Process.Start(i))
			{
				try
				{
					Server.BeginErrorReadLine();
					for (int t = 0; t < 100 && !Server.HasExited; t++)
					{
						try { new TcpClient("127.0.0.1", 21).Close(); break; }
						catch (SocketException) { Thread.Sleep(100); }
					}
					Assert.Contains("<html>Version 2.1 é</html>", StartUpdate());
				}
				finally
				{
					if (!Server.HasExited)
						Server.Kill();
				}
			}
		}
	}
}
