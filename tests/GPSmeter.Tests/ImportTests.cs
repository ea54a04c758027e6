/*
 * Imports GPX and KML text through ImportManager and checks what lands in the static measurement
 * and waypoint stores. Each import writes a temp file, starts the parse, and blocks on the
 * import's done event for up to 10 s before deleting the file. Check then finds the track and the
 * point by name, reloads the saved track from its file, compares every point and removes both
 * entries again. The shared collection keeps these tests from running beside others that use the
 * same stores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GPSmeter.Core;
using Xunit;

namespace GPSmeter.Tests
{
	[Collection("GPSinterface")]
	public class ImportTests
	{
		[Fact]
		public void GpxTrackAndWaypointAreImported()
		{
			ImportGpx("<wpt lat=\"46.123456\" lon=\"7.654321\"><name>GPX point</name><desc>by the lake</desc></wpt>" +
				"<trk><name>GPX track</name><trkseg>" +
				// The first point's children follow its start tag without whitespace.
				"<trkpt lat=\"46.5\" lon=\"7.25\"><ele>512</ele><time>2020-05-06T07:08:09Z</time></trkpt>" +
				"<trkpt lat=\"46.501\" lon=\"7.252\">\n <ele>515</ele><time>2020-05-06T07:08:19Z</time></trkpt>" +
				"</trkseg></trk>");
			// The points array holds lat, lon, alt per trackpoint, so six values stand for the two
			// trkpt elements above.
			Check("GPX track", new double[] { 46.5, 7.25, 512, 46.501, 7.252, 515 }, "GPX point", "by the lake", 46.123456, 7.654321);
		}

		[Fact]
		public void GpxTracksImportedInOneSecondKeepTheirOwnFiles()
		{
			ImportGpx("<trk><name>GPX one</name></trk><trk><name>GPX two</name></trk>");
			// Index 1 is read as the first track and index 0 as the second, the order the name
			// assertions expect.
			Measurement one = MeasurementsManager.Get(1);
			Measurement two = MeasurementsManager.Get(0);
			try
			{
				Assert.Equal("GPX one", one.Name);
				Assert.Equal("GPX two", two.Name);
				Assert.NotEqual(one.DBFilename, two.DBFilename);
				Assert.True(File.Exists(one.DBFilename));
				Assert.True(File.Exists(two.DBFilename));
			}
			finally
			{
				// Each index is looked up again right before its removal, since removing one track
				// can shift the other's position.
				MeasurementsManager.RemoveAt(MeasurementsTests.IndexOf(one));
				MeasurementsManager.RemoveAt(MeasurementsTests.IndexOf(two));
			}
		}

		[Fact]
		public void GpxImportStartedDuringAnotherReportsEachFile()
		{
			string first = Write("first.gpx", "<gpx><trk><name>GPX first</name></trk></gpx>");
			string second = Write("second.gpx", "<gpx><trk><name>GPX second</name></trk></gpx>");
			List<string> done = new List<string>();
			ImportManager.d_importDoneGPX handler = delegate(string fromFile) { lock (done) done.Add(fromFile); };
			ImportManager.ImportDoneGPX += handler;
			try
			{
				// The second parse starts right after the first, possibly while it is still
				// importing; both done events must arrive, in start order.
				ImportManager.parseGPX(first);
				ImportManager.parseGPX(second);
				CoreJobs.Until(() => !ImportManager.ImportingGPX && done.Count == 2, 10);
				Assert.Equal(new string[] { first, second }, done);
			}
			finally
			{
				ImportManager.ImportDoneGPX -= handler;
				// Walks backwards so a removal does not shift entries not yet checked; every
				// measurement whose name starts with "GPX " goes.
				for (int i = MeasurementsManager.Count - 1; i >= 0; i--)
					if (MeasurementsManager.Get(i).Name.StartsWith("GPX "))
						MeasurementsManager.RemoveAt(i);
				File.Delete(first);
				File.Delete(second);
			}
		}

		[Fact]
		public void KmlLineAndPointAreImported()
		{
			// KML coordinates are lon,lat with an optional altitude; the line's third coordinate
			// has none.
			string file = Write("import.kml",
				"<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://earth.google.com/kml/2.1\"><Document>" +
				"<Placemark><name>KML point</name><description>under the bridge</description><Point><coordinates>9.5,45.25,300</coordinates></Point></Placemark>" +
				"<Placemark><name>KML line</name><LineString><coordinates>9.1,45.1,100\n 9.2,45.2,200 9.3,45.3</coordinates></LineString></Placemark>" +
				"</Document></kml>");
			ManualResetEvent done = new ManualResetEvent(false);
			ImportManager.d_importDoneKML handler = delegate { done.Set(); };
			ImportManager.ImportDoneKML += handler;
			try
			{
				ImportManager.parseKML(file);
				Assert.True(done.WaitOne(10000));
			}
			finally
			{
				ImportManager.ImportDoneKML -= handler;
				File.Delete(file);
			}

			// Expected values are reordered to lat, lon, alt, and a missing altitude is checked as
			// 0: 9.3,45.3 becomes 45.3, 9.3, 0.
			Check("KML line", new double[] { 45.1, 9.1, 100, 45.2, 9.2, 200, 45.3, 9.3, 0 }, "KML point", "under the bridge", 45.25, 9.5);
		}

		/// <summary>
		/// The imported measurement holds the points (lat, lon, alt each) and the imported
		/// waypoint the description and position; both were saved, and are deleted here.
		/// </summary>
		static void Check(string track, double[] points, string point, string description, double lat, double lon)
		{
			Measurement m = null;
			// If several measurements share the name, the last one found is the one checked.
			for (int i = 0; i < MeasurementsManager.Count; i++)
				if (MeasurementsManager.Get(i).Name == track)
					m = MeasurementsManager.Get(i);
			Waypoint w = null;
			foreach (Waypoint x in WaypointsTests.All())
				if (x.Name == point)
					w = x;
			Assert.NotNull(m);
			Assert.NotNull(w);
			try
			{
				// The import saves and unloads every measurement.
				Assert.Equal(Measurement.MeasurementStatus.Unloaded, m.Status);
				Assert.True(File.Exists(m.DBFilename));
				// LoadFull reads the points back from the saved file; reaching Stopped marks that
				// it has finished.
				m.LoadFull();
				CoreJobs.Until(() => m.Status == Measurement.MeasurementStatus.Stopped, 5);
				Assert.Equal(points.Length / 3, m.Count);
				for (int i = 0; i < m.Count; i++)
				{
					// Positions must match to 6 decimal places, altitudes only to whole metres.
					Assert.Equal(points[3 * i], m.Get(i).Latitude.DecimalDegrees, 6);
					Assert.Equal(points[3 * i + 1], m.Get(i).Longitude.DecimalDegrees, 6);
					Assert.Equal(points[3 * i + 2], m.Get(i).Altitude.ToMeters().Value, 0);
				}

				Assert.Equal(description, w.Description);
				Assert.Equal(lat, w.Latitude.DecimalDegrees, 9);
				Assert.Equal(lon, w.Longitude.DecimalDegrees, 9);
				// Changed being false together with the existing file shows the waypoint was saved
				// after import.
				Assert.False(w.Changed);
				Assert.True(File.Exists(w.Filename));
			}
			finally
			{
				// Removal runs even after a failed assertion, so later tests do not find these
				// entries by name.
				MeasurementsManager.RemoveAt(MeasurementsTests.IndexOf(m));
				WaypointsManager.RemoveAt(Array.IndexOf(WaypointsTests.All(), w));
			}
		}

		/// <summary>
		/// Imports the elements as a GPX file and waits until the import is done.
		/// </summary>
		static void ImportGpx(string elements)
		{
			// Wraps the elements in a GPX 1.1 root, so each test passes only the content.
			string file = Write("import.gpx", "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\">" + elements + "</gpx>");
			ManualResetEvent done = new ManualResetEvent(false);
			ImportManager.d_importDoneGPX handler = delegate { done.Set(); };
			ImportManager.ImportDoneGPX += handler;
			try
			{
				ImportManager.parseGPX(file);
				// Fails when no done event arrives within 10 s; the handler is detached in finally
				// so it does not fire for later imports.
				Assert.True(done.WaitOne(10000));
			}
			finally
			{
				ImportManager.ImportDoneGPX -= handler;
				File.Delete(file);
			}
		}

		static string Write(string name, string text)
		{
			// Files go to the temp folder with a gpsmeter- prefix; an existing file of that name
			// is overwritten.
			string file = Path.Combine(Path.GetTempPath(), "gpsmeter-" + name);
			File.WriteAllText(file, text);
			return file;
		}
	}
}
