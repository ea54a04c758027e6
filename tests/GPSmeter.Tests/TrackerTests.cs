using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DorsaVia.GPS;
using GPSmeter.Tabs;
using Xunit;

namespace GPSmeter.Tests
{
	/// <summary>
	/// The tracker screen as Menu > cytenix|TRACKER opens it, with the stand-in server as the
	/// tracker and an NMEA replay as the receiver.
	/// </summary>
	[Collection("GPSinterface")]
	public class TrackerTests : IDisposable
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private const string Update = "POST http://www.cytenix.net/tracker/control/update.php ";
		private const string Logout = "POST http://www.cytenix.net/tracker/control/logout.php ";

		public TrackerTests()
		{
			// A first start: no IDs stored.
			File.Delete(Path.Combine(Functions.Homepath, "GPSmeter.cfg"));
			ConfigManager.LoadConfigData();
			GPSinterface.Stop();
		}

		public void Dispose()
		{
			GPSinterface.Stop();
		}

		/// <summary>
		/// Replays a log with a 3D fix at 48.1173 N, 11.516667 E up to its last fix (at 12:35:20);
		/// the log is read for 3 s more, so the fix stays.
		/// </summary>
		private static void Replay()
		{
			string gga = CoreJobs.Sentence("GPGGA,123519,4807.038,N,01131.000,E,1,08,1.2,545.4,M,46.9,M,,");
			Func<string, string> rmc = time => CoreJobs.Sentence("GPRMC," + time + ",A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W");
			string log = Path.GetTempFileName();
			File.WriteAllLines(log, new[] { CoreJobs.Sentence("GPGSA,A,3,04,05,09,,,,,,,,,,2.0,1.2,1.8"), gga, rmc("123519"), gga, rmc("123519"), gga, rmc("123520") }.Concat(Enumerable.Repeat("", 30)));
			try
			{
				GPSinterface.StartLogfileParsing(log);
				CoreJobs.Until(() => GPSinterface.UtcDateTime.Second == 20, 10);
				Assert.True(GPSinterface.GotFix3D);
			}
			finally
			{
				File.Delete(log);
			}
		}

		/// <summary>
		/// A tap on the "enable" box, with the cost question answered "Yes". A click, not Checked:
		/// Mono raises CheckStateChanged only from a click.
		/// </summary>
		private static void Click(cytenixTracker_TAB tab)
		{
			using (CoreJobs.Answer(DialogResult.Yes))
				CoreJobs.Call(CoreJobs.Field<CheckBox>(tab, "checkBox1"), typeof(CheckBox), "OnClick", EventArgs.Empty);
		}

		/// <summary>The timer's ticks, one a second; the tick that ends the chosen interval uploads.</summary>
		private static void Tick(cytenixTracker_TAB tab, int count)
		{
			MethodInfo tick = typeof(cytenixTracker_TAB).GetMethod("myTimer_Tick", Private);
			for (int i = 0; i < count; i++)
				tick.Invoke(tab, new object[] { null, EventArgs.Empty });
		}

		private static cytenixTracker_TAB Open(qT_ConfigDialog dialog, string quid, string tid)
		{
			cytenixTracker_TAB tab = CoreJobs.Field<cytenixTracker_TAB>(dialog, "cytenixTracker_TAB1");
			CoreJobs.Field<TextBox>(tab, "TB_quid").Text = quid;
			CoreJobs.Field<TextBox>(tab, "TB_tid").Text = tid;
			return tab;
		}

		[Fact]
		public void EnabledTrackerPostsTheReplayedPositionAndLogsOutWhenDisabled()
		{
			using (StandInServer server = new StandInServer())
			using (qT_ConfigDialog dialog = new qT_ConfigDialog())
			{
				cytenixTracker_TAB tab = Open(dialog, "qx1", "car7");
				// Every 10 seconds, kept through the cost question, which disables the shown dialog.
				dialog.Show();
				CoreJobs.Field<ComboBox>(tab, "comboBox1").SelectedIndex = 1;
				Replay();
				Click(tab);
				Assert.False(CoreJobs.Field<Control>(tab, "groupBox1").Enabled);
				Tick(tab, 9);
				Assert.Null(CoreJobs.Field<StringBuilder>(tab, "uploadData"));
				Tick(tab, 1);
				CoreJobs.Until(() => tab.LastUploadState != cytenixTracker_TAB.UploadStates.none && !tab.Uploading, 10);
				Tick(tab, 1);
				Assert.Equal("Last upload state: done", CoreJobs.Field<Label>(tab, "LBL_laststate").Text);

				// Unchecking sends the logout at once.
				Click(tab);
				Assert.False(CoreJobs.Field<CheckBox>(tab, "checkBox1").Checked);
				Assert.True(CoreJobs.Field<Control>(tab, "groupBox1").Enabled);

				string[] lines = File.ReadAllLines(server.LogFile);
				Assert.Equal(2, lines.Length);
				Match posted = Regex.Match(lines[0], "^" + Regex.Escape(Update) + "quid=qx1&tid=car7&lat=([-0-9.]+)&lon=([-0-9.]+)&alt=545&spd=12&dir=84 -> 1$");
				Assert.True(posted.Success, lines[0]);
				Assert.Equal(48.1173, double.Parse(posted.Groups[1].Value, CultureInfo.InvariantCulture), 9);
				Assert.Equal(11.516666666666667, double.Parse(posted.Groups[2].Value, CultureInfo.InvariantCulture), 9);
				Assert.Equal(Logout + "quid=qx1&tid=car7 -> 1", lines[1]);
			}
		}

		[Fact]
		public void WithoutTrackerIdNothingIsPosted()
		{
			using (StandInServer server = new StandInServer())
			using (qT_ConfigDialog dialog = new qT_ConfigDialog())
			{
				cytenixTracker_TAB tab = Open(dialog, "qx1", " ");
				Replay();
				// The box refuses an empty ID with a message and stays unchecked.
				Click(tab);
				Assert.False(CoreJobs.Field<CheckBox>(tab, "checkBox1").Checked);
				// No timer runs, so nothing is posted.
				Assert.False(CoreJobs.Field<System.Windows.Forms.Timer>(tab, "myTimer").Enabled);
				Thread.Sleep(1000);
				Assert.Equal("", File.ReadAllText(server.LogFile));
			}
		}
	}
}
