using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorsaVia.GPS;
using GeoFramework.Gps.Nmea;
using GPSmeter.Core;
using Xunit;

namespace GPSmeter.Tests
{
	/// <summary>
	/// The dialogs compose the message from the current position and send it.
	/// </summary>
	[Collection("GPSinterface")]
	public class SendPositionTests : IDisposable
	{
		static readonly string Outbox = Path.Combine(Functions.Homepath, "outbox");
		readonly string[] before;

		public SendPositionTests()
		{
			CoreJobs.StopGps();
			before = Directory.Exists(Outbox) ? Directory.GetFiles(Outbox) : new string[0];
			// A fix at 48°07.038'N 11°31.000'E, 545 m, heading 84.4°; three times, so the averaged
			// position and altitude are these.
			for (int i = 0; i < 3; i++)
			{
				foreach (string s in new[] {
					"$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47",
					"$GPGSA,A,3,04,05,09,12,,,,,,,,,2.5,1.3,2.1*3F",
					"$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A" })
					GPSinterface.Interpreter.ParseSentence(new NmeaSentence(s), false);
			}
		}

		public void Dispose()
		{
			CoreJobs.StopGps();
			foreach (string f in Directory.GetFiles(Outbox).Except(before))
				File.Delete(f);
			if (Directory.GetFileSystemEntries(Outbox).Length == 0)
				Directory.Delete(Outbox);
		}

		/// <summary>
		/// The dialog's Send soft key.
		/// </summary>
		static void Send(Form f)
		{
			f.GetType().GetMethod("MI_action1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
		}

		string Sent()
		{
			string file = Directory.GetFiles(Outbox).Except(before).Single();
			string text = File.ReadAllText(file);
			File.Delete(file);
			return text;
		}

		[Fact]
		public void SmsAndMailDialogsSendTheCurrentPositionToTheOutbox()
		{
			Assert.NotNull(GPSinterface.CurrentPosition3D);
			string position = MeasurementsManager.FormatPosition(GPSinterface.CurrentPosition) + " - "
				+ MeasurementsManager.FormatLength(GPSinterface.CurrentAltitude, true, false) + " - 84°";

			// Send asks Yes/No, then tells it is done; both are answered.
			using (System.Windows.Forms.Timer answer = CoreJobs.Answer(DialogResult.Yes))
			{
				using (SendSMSDialog sms = new SendSMSDialog())
				{
					// No contacts: the dialog starts with a typed number.
					Assert.True(CoreJobs.Field<Control>(sms, "TB_phone").Enabled);
					CoreJobs.Field<Control>(sms, "TB_phone").Text = "+41791234567";
					Send(sms);
				}
				string text = Sent();
				Assert.Contains("+41791234567", text);
				Assert.Contains(position, text);

				using (SendMailDialog mail = new SendMailDialog())
				{
					Assert.NotNull(CoreJobs.Field<ComboBox>(mail, "COB_eaccount").SelectedItem);
					CoreJobs.Field<Control>(mail, "TB_phone").Text = "me@example.org";
					Send(mail);
				}
				text = Sent();
				Assert.Contains("me@example.org", text);
				Assert.Contains(position, text);
				Assert.Contains("http://maps.google.com/maps?q=48.1173,11.5166666666667", text);
			}
		}
	}
}
