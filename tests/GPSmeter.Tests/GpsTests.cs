/*
 * Tests drive the static GPSinterface in two ways: by replaying NMEA log files through
 * StartLogfileParsing, and by feeding sentences straight to its Interpreter. Because replay runs
 * on its own, results are awaited by polling with CoreJobs.Until rather than by fixed sleeps.
 * Sentences are built with CoreJobs.Sentence, so their checksums are valid unless a test breaks
 * one on purpose. The constructor and Dispose both call Stop, so each test starts and ends with
 * the interface idle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using DorsaVia.GPS;
using GeoFramework;
using GeoFramework.Gps.Nmea;
using Xunit;

namespace GPSmeter.Tests
{
	/// <summary>
	/// GPSinterface is static: these tests share it, one at a time, and stop it at the end.
	/// </summary>
	[Collection("GPSinterface")]
	public class GpsTests : IDisposable
	{
		/// <summary>
		/// These are 4807.038 N and 01131.000 E in decimal: 48 + 7.038/60 and 11 + 31/60.
		/// </summary>
		private const double Lat = 48.1173, Lon = 11.516666666666667;

		public GpsTests()
		{
			GPSinterface.Stop();
		}

		public void Dispose()
		{
			GPSinterface.Stop();
		}

		private static string Gga(double lat, double lon, double hdop)
		{
			// Splits decimal degrees into whole degrees and minutes, for example 48.1173 becomes
			// "48" + "07.03800".
			Func<double, string, string> dm = (deg, digits) =>
				((int)deg).ToString(digits, CultureInfo.InvariantCulture) + ((deg - (int)deg) * 60).ToString("00.00000", CultureInfo.InvariantCulture);
			return CoreJobs.Sentence("GPGGA,123519," + dm(lat, "00") + ",N," + dm(lon, "000") + ",E,1,08,"
				+ hdop.ToString(CultureInfo.InvariantCulture) + ",545.4,M,46.9,M,,");
		}

		/// <summary>Three fixes, so the interpreter's averaged position is this one.</summary>
		private static void Feed(string sentence)
		{
			for (int i = 0; i < 3; i++)
				GPSinterface.Interpreter.ParseSentence(new NmeaSentence(sentence), false);
		}

		[Fact]
		public void LogReplay_FeedsPositionAltitudeSpeedBearingFixAndSatellites_UntilItsEnd()
		{
			// Only the time varies, so the last RMC, at 12:35:20, marks when the whole log has
			// been read.
			Func<string, string> rmc = time => CoreJobs.Sentence("GPRMC," + time + ",A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W");
			string gga = CoreJobs.Sentence("GPGGA,123519,4807.038,N,01131.000,E,1,08,1.2,545.4,M,46.9,M,,");
			string log = Path.GetTempFileName();
			// The GSA lists 3 satellites with HDOP 1.2 and VDOP 1.8, and the GSV reports 4. The
			// asserts below check these counts.
			File.WriteAllLines(log, new[]
			{
				CoreJobs.Sentence("GPGSA,A,3,04,05,09,,,,,,,,,,2.0,1.2,1.8"),
				CoreJobs.Sentence("GPGSV,1,1,04,04,40,083,46,05,17,308,41,09,07,344,39,12,22,228,"),
				"not a sentence",
				gga, rmc("123519"), gga, rmc("123519"), gga, rmc("123520"),
				// The log is read for a second more after its last fix.
				"", "", "", "", "", "", "", "", "", ""
			});
			try
			{
				// The fix sound is read from the embedded resources while replaying; if they
				// did not load, the replay would end at the first fix.
				GPSinterface.StartLogfileParsing(log);
				CoreJobs.Until(() => GPSinterface.UtcDateTime == new DateTime(1994, 3, 23, 12, 35, 20, DateTimeKind.Utc), 10);

				Assert.Equal(Lat, GPSinterface.CurrentPosition.Latitude.DecimalDegrees, 9);
				Assert.Equal(Lon, GPSinterface.CurrentPosition.Longitude.DecimalDegrees, 9);
				Assert.Equal(545.4, GPSinterface.CurrentAltitude.ToMeters().Value, 6);
				// 22.4 knots is 22.4 × 1852 m / 3600 s, about 11.52 m/s.
				Assert.Equal(22.4 * 1852 / 3600, GPSinterface.CurrentSpeed.ToMetersPerSecond().Value, 6);
				Assert.Equal(84.4, GPSinterface.CurrentBearing, 6);
				Assert.True(GPSinterface.GotFix2D && GPSinterface.GotFix3D);
				Assert.Equal(1.2, GPSinterface.CurrentHDOP.Value);
				Assert.Equal(1.8, GPSinterface.CurrentVDOP.Value);
				Assert.Equal(3, GPSinterface.FixedSatellites);
				Assert.Equal(4, GPSinterface.Satellites.Count);

				// At the end of the log the interpreter is stopped: no fix, no position.
				CoreJobs.Until(() => !GPSinterface.IsLogfileParsing, 10);
				Assert.False(GPSinterface.GotFix2D);
				Assert.Null(GPSinterface.CurrentPosition);
			}
			finally
			{
				File.Delete(log);
			}
		}

		[Fact]
		public void CourseSwingingAroundNorth_GivesANortherlyBearing()
		{
			string log = Path.GetTempFileName();
			List<string> lines = new List<string>();
			// Averaging these headings plainly would give (358 + 2) / 2 = 180, pointing south.
			foreach (string course in new[] { "358.0", "002.0", "358.0", "002.0", "358.0", "002.0" })
			{
				lines.Add(CoreJobs.Sentence("GPGGA,123519,4807.038,N,01131.000,E,1,08,1.2,545.4,M,46.9,M,,"));
				lines.Add(CoreJobs.Sentence("GPRMC,123519,A,4807.038,N,01131.000,E,022.4," + course + ",230394,003.1,W"));
			}
			File.WriteAllLines(log, lines);
			try
			{
				GPSinterface.StartLogfileParsing(log);
				// Waits for replay to begin first; otherwise the next wait could pass before
				// parsing has started.
				CoreJobs.Until(() => GPSinterface.IsLogfileParsing, 10);
				CoreJobs.Until(() => !GPSinterface.IsLogfileParsing, 10);

				double bearing = GPSinterface.CurrentBearing;
				Assert.True(bearing >= 358 || bearing <= 2, bearing.ToString(CultureInfo.InvariantCulture));
			}
			finally
			{
				File.Delete(log);
			}
		}

		[Fact]
		public void BadChecksumsAndPositionsAboveMaximumHdop_AreIgnored()
		{
			// Saved and restored in finally, because the limit is shared static state.
			double maximum = GPSinterface.CurrentMaximumHDOP;
			try
			{
				Feed(Gga(Lat, Lon, 1.0));
				string far = Gga(Lat + 1, Lon, 1.0);
				// Overwrites the two checksum digits with 00, so this position 1° north does not
				// match its checksum.
				Feed(far.Substring(0, far.Length - 2) + "00");
				Feed("");
				GPSinterface.SetMaximumHDOP(2);
				// An HDOP of 5.0 exceeds the limit of 2 just set.
				Feed(Gga(Lat + 1, Lon, 5.0));

				// Every later attempt to move 1° north must have been dropped.
				Assert.Equal(Lat, GPSinterface.CurrentPosition.Latitude.DecimalDegrees, 9);
			}
			finally
			{
				GPSinterface.SetMaximumHDOP(maximum);
			}
		}

		[Fact]
		public void GeoFence_CircularAndPolygon_ReportInsideAndOutside()
		{
			List<GeoFence.PositionStates> states = new List<GeoFence.PositionStates>();
			GeoFence fence = new GeoFence();
			fence.AlarmSoundEnabled = true;
			fence.PositionStateChanged += s => { lock (states) states.Add(s); };
			Func<int> count = () => { lock (states) return states.Count; };
			Position center = new Position(new Latitude(Lat), new Longitude(Lon));
			fence.SetFence(center, Distance.FromMeters(100));
			// A position is fed before Start, so the first reported state is Inside.
			Feed(Gga(Lat, Lon, 1.0));
			fence.Start();
			try
			{
				// Each wait expects an exact count, so a repeated state report would overshoot and
				// time out.
				CoreJobs.Until(() => count() == 1, 10);
				// About 1 km south.
				Feed(Gga(Lat - 0.009, Lon, 1.0));
				CoreJobs.Until(() => count() == 2, 10);

				// A triangle with its apex 1.1 km north of the centre; the position south of
				// its base stays outside.
				PositionCollection triangle = new PositionCollection();
				triangle.Add(new Position(new Latitude(Lat), new Longitude(Lon - 0.01)));
				triangle.Add(new Position(new Latitude(Lat), new Longitude(Lon + 0.01)));
				triangle.Add(new Position(new Latitude(Lat + 0.01), new Longitude(Lon)));
				fence.SetFence(triangle);
				Feed(Gga(Lat + 0.002, Lon, 1.0));
				CoreJobs.Until(() => count() == 3, 10);
				// Inside the triangle's bounding rectangle, outside the triangle.
				Feed(Gga(Lat + 0.009, Lon + 0.008, 1.0));
				CoreJobs.Until(() => count() == 4, 10);
			}
			finally
			{
				// Stops the fence even when a wait times out.
				fence.Stop();
			}

			Assert.Equal(new[]
			{
				GeoFence.PositionStates.Inside, GeoFence.PositionStates.Outside,
				GeoFence.PositionStates.Inside, GeoFence.PositionStates.Outside
			}, states.ToArray());
		}
	}
}
