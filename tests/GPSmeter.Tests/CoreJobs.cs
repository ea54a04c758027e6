using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using DorsaVia.GPS;
using GPSmeter.Core;
using Xunit;

namespace GPSmeter.Tests
{
	/// <summary>
	/// GPSinterface, the measurements and the waypoints are static; every test touching them runs
	/// in this collection, one after the other.
	/// </summary>
	[CollectionDefinition("GPSinterface")]
	public class CoreJobsCollection : ICollectionFixture<CoreJobs>
	{
	}

	/// <summary>
	/// Loads the settings as the program's start does, waits for the stores to finish loading
	/// what a former run left beside the program, and stops the GPS replay at the end.
	/// </summary>
	public class CoreJobs : IDisposable
	{
		public CoreJobs()
		{
			ConfigManager.LoadConfigData();
			// The first touch starts the loading threads; MeasurementsManager raises IsLoading
			// only once its thread runs.
			int n = MeasurementsManager.Count + WaypointsManager.Count;
			Thread.Sleep(300);
			Until(() => !MeasurementsManager.IsLoading && !WaypointsManager.IsLoading, 10);
		}

		public void Dispose()
		{
			StopGps();
			File.Delete(LogFile);
			// The folders go too when the tests left them empty.
			foreach (string folder in new string[] { Functions.MeasurementsPath, Functions.WaypointsPath })
			{
				if (Directory.Exists(folder) && Directory.GetFileSystemEntries(folder).Length == 0)
					Directory.Delete(folder);
			}
		}

		static readonly string LogFile = Path.Combine(Path.GetTempPath(), "gpsmeter-core.nmea");

		/// <summary>
		/// Polls the condition every 50 ms; fails after the given seconds.
		/// </summary>
		public static void Until(Func<bool> condition, double seconds)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(sw.Elapsed.TotalSeconds < seconds, "timed out");
				Thread.Sleep(50);
			}
		}

		/// <summary>
		/// Replays an NMEA log of a straight track northwards with a 3D fix at 36 km/h (RMC, GGA
		/// and GSA for each second of the track), and waits for the fix.
		/// </summary>
		public static void ReplayTrack(double lat, double lon, int seconds)
		{
			StopGps();
			StringBuilder sb = new StringBuilder();
			DateTime t = DateTime.UtcNow;
			for (int i = 0; i < seconds; i++)
			{
				// 10 m a second northwards.
				double la = lat + i * 10 / 111195.0;
				string time = t.AddSeconds(i).ToString("HHmmss.00", CultureInfo.InvariantCulture);
				string date = t.AddSeconds(i).ToString("ddMMyy", CultureInfo.InvariantCulture);
				sb.AppendLine(Sentence("GPRMC," + time + ",A," + Angle(la, 2, "N", "S") + "," + Angle(lon, 3, "E", "W") + ",19.44,0.0," + date + ",,,A"));
				sb.AppendLine(Sentence("GPGGA," + time + "," + Angle(la, 2, "N", "S") + "," + Angle(lon, 3, "E", "W") + ",1,08,0.9,420.0,M,48.0,M,,"));
				sb.AppendLine(Sentence("GPGSA,A,3,01,02,03,04,05,06,07,08,,,,,1.5,0.9,1.2"));
			}
			File.WriteAllText(LogFile, sb.ToString());
			GPSinterface.StartLogfileParsing(LogFile);
			Until(() => GPSinterface.GotFix3D && GPSinterface.IsMoving && GPSinterface.CurrentPosition3D != null, 5);
		}

		/// <summary>
		/// Ends a replay and clears the GPS state. Stop clears IsLogfileParsing at once; the
		/// replay's thread has closed its log when it reports the GPS disconnected.
		/// </summary>
		public static void StopGps()
		{
			GPSinterface.Stop();
			Until(() => !GPSinterface.IsConnected, 5);
		}

		/// <summary>
		/// Answers every modal box the code under test shows (a message box's nested loop runs
		/// Windows Forms timers) with the given result, until the returned timer is disposed.
		/// </summary>
		public static System.Windows.Forms.Timer Answer(System.Windows.Forms.DialogResult result)
		{
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
			answer.Interval = 200;
			answer.Tick += delegate
			{
				System.Windows.Forms.Form[] open = new System.Windows.Forms.Form[System.Windows.Forms.Application.OpenForms.Count];
				((System.Collections.ICollection)System.Windows.Forms.Application.OpenForms).CopyTo(open, 0);
				foreach (System.Windows.Forms.Form f in open)
					f.DialogResult = result;
			};
			answer.Start();
			return answer;
		}

		/// <summary>
		/// The private field of a form or control, as its own code sees it.
		/// </summary>
		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// Calls the hidden method of type (an event raiser such as OnClick) on o, as the control's
		/// own input would.
		/// </summary>
		public static void Call(object o, Type type, string method, object argument)
		{
			type.GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(o, new object[] { argument });
		}

		/// <summary>"$" + body + "*" + checksum.</summary>
		public static string Sentence(string body)
		{
			int checksum = 0;
			foreach (char c in body)
				checksum ^= c;
			return "$" + body + "*" + checksum.ToString("X2");
		}

		static string Angle(double value, int degreeDigits, string positive, string negative)
		{
			double a = Math.Abs(value);
			int d = (int)a;
			double m = (a - d) * 60;
			return d.ToString(new string('0', degreeDigits)) + m.ToString("00.000000", CultureInfo.InvariantCulture) + "," + (value < 0 ? negative : positive);
		}
	}
}
