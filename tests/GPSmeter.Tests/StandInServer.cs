using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GPSmeter.Tests
{
	/// <summary>
	/// Runs stubs/server.py on a free port and makes it the web proxy of the test process, as
	/// http_proxy does for a run of the program.
	/// </summary>
	sealed class StandInServer : IDisposable
	{
		readonly Process myProcess;

		public string LogFile { get; }

		public StandInServer(string options = "")
		{
			int port = FreePort();
			LogFile = Path.GetTempFileName();
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "stubs", "server.py")))
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			string script = Path.Combine(dir, "stubs", "server.py");
			myProcess = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + port + " --log \"" + LogFile + "\" " + options) { UseShellExecute = false });
			for (int i = 0; ; i++)
			{
				try
				{
					using (new TcpClient("127.0.0.1", port))
						break;
				}
				catch (SocketException)
				{
					if (i == 100)
						throw;
					Thread.Sleep(100);
				}
			}
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
		}

		/// <summary>
		/// A port on which nothing listens.
		/// </summary>
		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Dispose()
		{
			myProcess.Kill();
			myProcess.WaitForExit();
			myProcess.Dispose();
			File.Delete(LogFile);
		}
	}
}
