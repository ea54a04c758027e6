/*
 * Exercises Measurement and MeasurementsManager from start to finish. It records from a replayed
 * GPS track with pause, resume, a marker and a stop, then saves and reloads through the .msr file.
 * It also unloads and reloads points, exports to CSV, GPX and KML, and checks the top speed.
 * Asynchronous results are awaited through CoreJobs.Until conditions rather than fixed sleeps,
 * except where elapsed time itself is measured. The Collection attribute groups the class with the
 * other tests that share the GPS interface, so xUnit does not run them in parallel. The helpers at
 * the end build a three-point track, capture points in their stored string form, find a
 * measurement in the manager, and read export files that may still be being written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using GeoFramework;
using GPSmeter.Core;
using Xunit;

namespace GPSmeter.Tests
{
	[Collection("GPSinterface")]
	public class MeasurementsTests
	{
		[Fact]
		public void RecordedMeasurementIsSavedAndReloaded()
		{
			CoreJobs.ReplayTrack(47.0, 8.0, 25);
			// The name holds a semicolon and quotes and the description a newline, so the save and
			// reload below check that these characters survive the file format.
			Measurement m = new Measurement("Walk; 'one'", "first line\nsecond");
			// Adding it to the manager lets StartCurrent, PauseCurrent and the rest act on it; the
			// finally block removes it again, and the deletion test below shows that removal also
			// deletes its file.
			MeasurementsManager.Add(m);
			try
			{
				MeasurementsManager.StartCurrent();
				// At least two points are needed so the northward comparison below has a pair to
				// check.
				CoreJobs.Until(() => m.Count >= 2, 10);

				// Paused: neither points nor time are added.
				MeasurementsManager.PauseCurrent();
				// The short sleep lets anything already under way settle before the snapshot, so
				// only what changes during the longer wait counts against the pause.
				System.Threading.Thread.Sleep(150);
				int count = m.Count;
				TimeSpan duration = m.MeteringTime;
				System.Threading.Thread.Sleep(1200);
				Assert.Equal(count, m.Count);
				Assert.Equal(duration, m.MeteringTime);

				MeasurementsManager.ResumeCurrent();
				// The single marker added here is read back from the reloaded copy further down.
				Assert.True(MeasurementsManager.AddMarker());
				CoreJobs.Until(() => m.Count > count, 5);
				MeasurementsManager.StopCurrent();
				// The test waits for both conditions so the values captured below are taken only
				// once the stop has fully taken effect.
				CoreJobs.Until(() => m.Status == Measurement.MeasurementStatus.Stopped && !m.Changed, 5);

				// The points follow the track northwards.
				for (int i = 1; i < m.Count; i++)
					Assert.True(m.Get(i).Latitude.DecimalDegrees > m.Get(i - 1).Latitude.DecimalDegrees);
				Assert.True(m.Distance.ToMeters().Value > 0);
				// These values are captured before saving, because SaveMeasurements(true) leaves m
				// unloaded, and an unloaded measurement holds no points.
				List<string> points = Points(m);
				Position marker = m.GetMarker(0);
				double distance = m.Distance.ToMeters().Value;

				MeasurementsManager.SaveMeasurements(true);
				Assert.Equal(Measurement.MeasurementStatus.Unloaded, m.Status);

				// A fresh Measurement reads the saved file: Load first reaches Unloaded, and
				// LoadFull then reads the points and ends in Stopped.
				Measurement r = new Measurement();
				r.Load(m.DBFilename);
				CoreJobs.Until(() => r.Status == Measurement.MeasurementStatus.Unloaded, 5);
				r.LoadFull();
				CoreJobs.Until(() => r.Status == Measurement.MeasurementStatus.Stopped, 5);

				Assert.Equal("Walk; 'one'", r.Name);
				Assert.Equal("first line\nsecond", r.Description);
				Assert.Equal(points, Points(r));
				// The reloaded distance is summed again from the stored (rounded) points.
				Assert.InRange(r.Distance.ToMeters().Value, distance - 1, distance + 1);
				// Metering time must round-trip exactly, unlike distance, which is summed again.
				Assert.Equal(m.MeteringTime, r.MeteringTime);
				Assert.Equal(1, r.CountMarkers);
				Assert.Equal(marker.Latitude.DecimalDegrees, r.GetMarker(0).Latitude.DecimalDegrees, 9);
				Assert.Equal(marker.Longitude.DecimalDegrees, r.GetMarker(0).Longitude.DecimalDegrees, 9);
			}
			finally
			{
				CoreJobs.StopGps();
				// These cleanup steps run even when an assertion fails, so neither the replay nor
				// the measurement leaks into other tests of the collection.
				MeasurementsManager.RemoveAt(IndexOf(m));
			}
		}

		[Fact]
		public void StopAndResumeAtOnceKeepOneClock()
		{
			Measurement m = new Measurement("Clock", "");
			m.Start();
			System.Threading.Thread.Sleep(300);
			m.Stop(false);
			m.Resume();
			System.Threading.Thread.Sleep(2000);
			m.Stop(false);
			// A 0.3 s run plus a 2 s run gives about 2.3 s; a doubled count would be near 4.3 s,
			// above the 3.3 s bound.
			CoreJobs.Until(() => m.Status == Measurement.MeasurementStatus.Stopped, 5);
			// One measuring thread counts about 2.3 s; a second one left running would count
			// the 2 s after the resume twice.
			Assert.InRange(m.MeteringTime.TotalSeconds, 2.0, 3.3);
		}

		[Fact]
		public void SpeedLimitsAreInKilometresPerHour()
		{
			// 36 km/h (10 m/s) against a top speed of 20 km/h, with speed in the top row.
			CoreJobs.ReplayTrack(47.0, 8.0, 20);
			// These settings are global static state, so the finally block reloads the stored
			// configuration rather than leaving them for later tests.
			ConfigManager.TopRowInfoID = 1;
			ConfigManager.limits_topspeed_activated = true;
			ConfigManager.limits_topspeed = 20;
			try
			{
				// AlarmActive is asserted straight after construction, so creating the control
				// must evaluate the limit; the using block disposes it even if the assertion
				// fails.
				using (GPSmeter.Controls.TopRow_CTRL row = new GPSmeter.Controls.TopRow_CTRL())
					Assert.True(row.AlarmActive);
			}
			finally
			{
				CoreJobs.StopGps();
				ConfigManager.LoadConfigData();
			}
		}

		[Fact]
		public void DeletingRemovesTheFileAndUnloadingKeepsThePoints()
		{
			// Each test passes its own creation time, which names the file, so the tests' files
			// stay apart.
			Measurement m = Track("Unload", new DateTime(2001, 2, 3, 4, 5, 6));
			MeasurementsManager.Add(m);
			List<string> points = Points(m);

			m.Unload();
			CoreJobs.Until(() => m.Status == Measurement.MeasurementStatus.Unloaded, 5);
			Assert.Equal(0, m.Count);
			Assert.True(File.Exists(m.DBFilename));

			m.LoadFull();
			// The status check keeps the comparison from running against a partly loaded list,
			// even once three points are counted.
			CoreJobs.Until(() => m.Count == 3 && m.Status != Measurement.MeasurementStatus.Loading, 5);
			Assert.Equal(points, Points(m));

			// A file without the measurement header is set aside, and the measurement is left
			// unloaded rather than loading for ever.
			string junk = Path.Combine(Path.GetTempPath(), "gpsmeter-junk.msr");
			// Encoding.Unicode writes UTF-16 with a byte-order mark; the text lacks the header, so
			// Load renames the file with an .INVALID suffix, and the test deletes that file.
			File.WriteAllText(junk, "no header", System.Text.Encoding.Unicode);
			Measurement j = new Measurement();
			j.Load(junk);
			CoreJobs.Until(() => j.Status == Measurement.MeasurementStatus.Unloaded, 5);
			Assert.True(File.Exists(junk + ".INVALID"));
			File.Delete(junk + ".INVALID");

			MeasurementsManager.RemoveAt(IndexOf(m));
			Assert.False(File.Exists(m.DBFilename));
			Assert.Equal(-1, IndexOf(m));
		}

		[Fact]
		public void ExportsHoldTheRecordedCoordinates()
		{
			Measurement m = Track("Export", new DateTime(2001, 2, 3, 4, 5, 7));
			// One marker at 47.25, 8.75; the GPX check finds it as the first ptType element and
			// the KML check as the second coordinates element.
			m.AddMarker(new Position(new Latitude(47.25), new Longitude(8.75)));
			string basename = Path.Combine(Path.GetTempPath(), "gpsmeter-export");
			try
			{
				m.ExportTo(basename + ".csv", Measurement.Exporters.CSV);
				m.ExportTo(basename + ".gpx", Measurement.Exporters.GPX);
				m.ExportTo(basename + ".kml", Measurement.Exporters.KML);

				// CSV: name, description, header, then lat;lon;alt;... in the current culture.
				string[] csv = null;
				// Six lines means three header lines plus one per point; the file is read again
				// until it is complete, and double.Parse without a culture matches the CSV's
				// current-culture numbers.
				CoreJobs.Until(() => (csv = ReadLines(basename + ".csv")) != null && csv.Length == 6, 5);
				for (int i = 0; i < 3; i++)
				{
					string[] f = csv[i + 3].Split(';');
					Assert.Equal(m.Get(i).Latitude.DecimalDegrees, double.Parse(f[0]), 9);
					Assert.Equal(m.Get(i).Longitude.DecimalDegrees, double.Parse(f[1]), 9);
				}

				XmlDocument gpx = null;
				CoreJobs.Until(() => (gpx = ReadXml(basename + ".gpx")) != null, 5);
				XmlNodeList trkpts = gpx.GetElementsByTagName("trkpt");
				Assert.Equal(3, trkpts.Count);
				for (int i = 0; i < 3; i++)
				{
					// GPX writes numbers with a dot, so they are parsed with the invariant
					// culture.
					Assert.Equal(m.Get(i).Latitude.DecimalDegrees, Invariant(trkpts[i].Attributes["lat"].Value), 9);
					Assert.Equal(m.Get(i).Longitude.DecimalDegrees, Invariant(trkpts[i].Attributes["lon"].Value), 9);
				}
				Assert.Equal(47.25, Invariant(gpx.GetElementsByTagName("ptType")[0].Attributes["lat"].Value), 9);

				XmlDocument kml = null;
				CoreJobs.Until(() => (kml = ReadXml(basename + ".kml")) != null, 5);
				XmlNodeList coordinates = kml.GetElementsByTagName("coordinates");
				// KML writes each tuple as longitude, latitude, altitude and separates tuples with
				// spaces; the first coordinates element is the track.
				string[] tuples = coordinates[0].InnerText.Split(' ');
				Assert.Equal(3, tuples.Length);
				for (int i = 0; i < 3; i++)
				{
					string[] f = tuples[i].Split(',');
					Assert.Equal(m.Get(i).Longitude.DecimalDegrees, Invariant(f[0]), 9);
					Assert.Equal(m.Get(i).Latitude.DecimalDegrees, Invariant(f[1]), 9);
				}
				Assert.Equal("8.75,47.25,0", coordinates[1].InnerText);
			}
			finally
			{
				File.Delete(basename + ".csv");
				File.Delete(basename + ".gpx");
				File.Delete(basename + ".kml");
			}
		}

		[Fact]
		public void TopSpeedIsTheFastestPointsNotTheLast()
		{
			Measurement m = new Measurement("Top speed", "");
			// The speeds are 0, 12 and 8 m/s; the last is 8, so reading 12 shows the maximum is
			// taken over all points.
			foreach (double speed in new double[] { 0, 12, 8 })
			{
				MeasurementPoint p = new MeasurementPoint(new Position3D(new Latitude(47.1), new Longitude(8.1), Distance.Empty), DateTime.UtcNow);
				p.Speed = new Speed(speed, SpeedUnit.MetersPerSecond);
				m.Add(p);
			}
			Assert.Equal(12, m.MaximumSpeed.ToMetersPerSecond().Value);
		}

		/// <summary>
		/// A measurement of three points made without the GPS, created at the given time (which
		/// names its file).
		/// </summary>
		internal static Measurement Track(string name, DateTime created)
		{
			Measurement m = new Measurement(name, "");
			m.Created = created;
			// Point i lies at latitude 47.1 + 0.001·i and longitude 8.1 + 0.002·i, with altitude
			// 400 + i m, timed Created + i s: 47.100/8.100, 47.101/8.102, 47.102/8.104.
			for (int i = 0; i < 3; i++)
				m.Add(new MeasurementPoint(new Position3D(new Latitude(47.1 + i * 0.001), new Longitude(8.1 + i * 0.002), new Distance(400 + i, DistanceUnit.Meter)), created.AddSeconds(i)));
			return m;
		}

		/// <summary>
		/// The points as the .msr stores them.
		/// </summary>
		internal static List<string> Points(Measurement m)
		{
			List<string> points = new List<string>();
			// ToStringDB gives the stored form, so comparing these lists compares points exactly
			// as written to the file.
			for (int i = 0; i < m.Count; i++)
				points.Add(m.Get(i).ToStringDB());
			return points;
		}

		internal static int IndexOf(Measurement m)
		{
			// Comparison is by reference, so an equal but distinct measurement is not found; -1
			// means it is absent.
			for (int i = 0; i < MeasurementsManager.Count; i++)
				if (MeasurementsManager.Get(i) == m)
					return i;
			return -1;
		}

		static double Invariant(string s)
		{
			return double.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The lines of a file, or null while it is missing or being written.
		/// </summary>
		static string[] ReadLines(string file)
		{
			try
			{
				// IOException covers a missing file (FileNotFoundException derives from it) and
				// one still locked by its writer; other exceptions propagate.
				return File.ReadAllLines(file);
			}
			catch (IOException)
			{
				return null;
			}
		}

		/// <summary>
		/// The file as XML, or null while it is missing or incomplete.
		/// </summary>
		static XmlDocument ReadXml(string file)
		{
			try
			{
				// Any exception, including an XmlException from a half-written document, is taken
				// to mean the file is not ready yet.
				XmlDocument d = new XmlDocument();
				d.Load(file);
				return d;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
