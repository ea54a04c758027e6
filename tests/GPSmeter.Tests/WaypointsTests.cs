/*
 * Exercises the shared, static waypoint list. Each test appends its own waypoints at the end,
 * checks files, exports or the edit form against them, and removes them again in a finally block,
 * so the list and its files end as they began. The GPSinterface collection keeps these tests from
 * running alongside the other tests in that collection, which use the same static state. Position
 * builds coordinates in meters, and All copies the list by index.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using GeoFramework;
using GPSmeter.Core;
using Xunit;

namespace GPSmeter.Tests
{
	[Collection("GPSinterface")]
	public class WaypointsTests
	{
		[Fact]
		public void WaypointIsAddedReplacedAndRemovedWithItsFile()
		{
			Waypoint w = new Waypoint(Position(46.5, 7.5, 1200), "Hut", "old");
			WaypointsManager.Add(w);
			WaypointsManager.Waypoint2File(w);
			// Add appends, so the new waypoint sits at the last index; the later Get, Replace and
			// RemoveAt calls rely on this.
			int index = WaypointsManager.Count - 1;
			Assert.Same(w, WaypointsManager.Get(index));
			Assert.Null(WaypointsManager.Get(index + 1));
			Assert.True(File.Exists(w.Filename));

			Waypoint r = new Waypoint(Position(46.25, 7.75, 1500.5), "Hut; 'B'", "line 1\nline 2");
			Bitmap image = new Bitmap(16, 8);
			using (Graphics g = Graphics.FromImage(image))
				g.Clear(Color.Red);
			r.Image = image;
			WaypointsManager.Replace(index, r);
			WaypointsManager.Waypoint2File(r);
			Assert.Same(r, WaypointsManager.Get(index));
			// The replacement takes over the file, so it is not loaded twice.
			Assert.Equal(w.Filename, r.Filename);
			// Writing the waypoint to its file clears Changed.
			Assert.False(r.Changed);
			Assert.Equal("'WAYPOINT'", File.ReadAllLines(r.Filename)[0]);

			// A fresh start of the program loads the waypoint from its file.
			AppDomain program = AppDomain.CreateDomain("reload", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				// A new application domain starts with fresh static state, so its WaypointsManager
				// loads waypoints from disk. The file name goes in and the result comes back as
				// strings through SetData and GetData.
				program.SetData("file", r.Filename);
				program.DoCallBack(LoadAgain);
				Assert.Equal("Hut; 'B'|line 1\nline 2|46.25|7.75|1500.5|16x8|Red", program.GetData("loaded"));
			}
			finally
			{
				AppDomain.Unload(program);
				// Selecting the waypoint first lets the asserts after RemoveAt show that removing
				// the current waypoint resets the selection to -1.
				WaypointsManager.CurrentWaypointID = index;
				Assert.Same(r, WaypointsManager.CurrentWaypoint);
				WaypointsManager.RemoveAt(index);
			}
			Assert.False(File.Exists(r.Filename));
			Assert.Equal(-1, WaypointsManager.CurrentWaypointID);
			Assert.Null(WaypointsManager.CurrentWaypoint);
			Assert.DoesNotContain(r, All());
		}

		/// <summary>
		/// Runs in a new application domain: the waypoint with the given file, as text.
		/// </summary>
		static void LoadAgain()
		{
			string file = (string)AppDomain.CurrentDomain.GetData("file");
			// Loading in the fresh domain may still be under way, so wait for it before reading
			// the list.
			CoreJobs.Until(() => !WaypointsManager.IsLoading, 10);
			foreach (Waypoint w in All())
			{
				if (w.Filename == file)
				{
					// (8, 4) is the centre of the 16x8 test image. The colour check accepts a
					// near-red shade, and otherwise writes the colour itself so a failed assert
					// shows what came back.
					Color c = ((Bitmap)w.Image).GetPixel(8, 4);
					AppDomain.CurrentDomain.SetData("loaded", string.Join("|", w.Name, w.Description,
						w.Latitude.DecimalDegrees.ToString(CultureInfo.InvariantCulture),
						w.Longitude.DecimalDegrees.ToString(CultureInfo.InvariantCulture),
						w.Altitude.ToMeters().Value.ToString(CultureInfo.InvariantCulture),
						w.Image.Width + "x" + w.Image.Height,
						c.R > 200 && c.G < 60 && c.B < 60 ? "Red" : c.ToString()));
				}
			}
		}

		[Fact]
		public void ExportAllWritesEveryWaypoint()
		{
			Waypoint a = new Waypoint(Position(46.5, 7.5, 1200), "A & <B>", "first & <last>");
			Waypoint b = new Waypoint(Position(-33.75, 151.25, 12), "B", "second");
			// Made in the same millisecond, both would have the same file.
			b.Filename = a.Filename;
			WaypointsManager.Add(a);
			WaypointsManager.Add(b);
			// Add gives b a file name of its own when the name clashes with one already in the
			// list.
			Assert.NotEqual(a.Filename, b.Filename);
			string basename = Path.Combine(Path.GetTempPath(), "gpsmeter-waypoints");
			try
			{
				Assert.True(WaypointsManager.ExportAllTo(basename + ".kml", Waypoint.Exporters.KML));
				Assert.True(WaypointsManager.ExportAllTo(basename + ".gpx", Waypoint.Exporters.GPX));
				Assert.True(WaypointsManager.ExportAllTo(basename + ".csv", Waypoint.Exporters.CSV));
				// A file that can't be written is reported, so no success is shown.
				string unwritable = Path.Combine(basename + ".missing", "waypoints.kml");
				// The folder basename.missing is never created, so both writes fail.
				Assert.False(WaypointsManager.ExportAllTo(unwritable, Waypoint.Exporters.KML));
				Assert.False(a.ExportTo(unwritable, Waypoint.Exporters.KML));

				// n counts every waypoint in the list, not only a and b, so each export holds all
				// of them; a and b are the last two, in the order they were added.
				int n = WaypointsManager.Count;
				XmlDocument kml = new XmlDocument();
				kml.Load(basename + ".kml");
				XmlNodeList placemarks = kml.GetElementsByTagName("coordinates");
				XmlDocument gpx = new XmlDocument();
				gpx.Load(basename + ".gpx");
				XmlNodeList wpts = gpx.GetElementsByTagName("wpt");
				string[] csv = File.ReadAllLines(basename + ".csv");
				Assert.Equal(n, placemarks.Count);
				Assert.Equal(n, wpts.Count);
				Assert.Equal(n, csv.Length);

				// KML puts longitude first: lon,lat,alt.
				Assert.Equal("151.25,-33.75,12", placemarks[n - 1].InnerText);
				Assert.Equal("-33.75", wpts[n - 1].Attributes["lat"].Value);
				Assert.Equal("151.25", wpts[n - 1].Attributes["lon"].Value);
				Assert.StartsWith("B;second;", csv[n - 1]);
				// The expected numbers are formatted in the current culture, as string
				// concatenation does.
				Assert.EndsWith(";" + (-33.75) + ";" + 151.25 + ";" + 12, csv[n - 1]);
				Assert.Equal("7.5,46.5,1200", placemarks[n - 2].InnerText);
				// Markup characters in names and descriptions are written as text.
				XmlNode placemark = kml.GetElementsByTagName("Placemark")[n - 2];
				Assert.Equal("A & <B>", placemark["name"].InnerText);
				Assert.Equal("first & <last>", placemark["description"].InnerText);
				Assert.Equal("A & <B>", wpts[n - 2]["name"].InnerText);
			}
			finally
			{
				// a and b are the last two entries, so removing the last entry twice drops both.
				WaypointsManager.RemoveAt(WaypointsManager.Count - 1);
				WaypointsManager.RemoveAt(WaypointsManager.Count - 1);
				File.Delete(basename + ".kml");
				File.Delete(basename + ".gpx");
				File.Delete(basename + ".csv");
			}
		}

		[Fact]
		public void WaypointAddedAfterAnEditIsNew()
		{
			Waypoint w = new Waypoint(Position(46.5, 7.5, 1200), "Edited", "");
			w.Image = new Bitmap(4, 4);
			WaypointsManager.Add(w);
			int index = WaypointsManager.Count - 1;
			using (AddEditWaypointForm form = new AddEditWaypointForm())
			{
				// Set(index) loads w for editing; the second Set turns the same form to a new
				// waypoint at the given position.
				form.Set(index);
				// Shortcuts > "Add POI/waypoint here" opens the form the edit used.
				form.Set(Position(46.25, 7.75, 1300));
				CoreJobs.Field<System.Windows.Forms.MenuItem>(form, "MI_save").PerformClick();
			}
			try
			{
				// The save appended a new waypoint at index + 1 and left w in place, and the image
				// from the edit was not carried over.
				Assert.Same(w, WaypointsManager.Get(index));
				Assert.Null(WaypointsManager.Get(index + 1).Image);
			}
			finally
			{
				// Removing the higher index first keeps index pointing at w.
				WaypointsManager.RemoveAt(index + 1);
				WaypointsManager.RemoveAt(index);
			}
		}

		internal static Position3D Position(double lat, double lon, double alt)
		{
			// Altitude is given in meters, the unit that ToMeters reads back in LoadAgain.
			return new Position3D(new Latitude(lat), new Longitude(lon), new Distance(alt, DistanceUnit.Meter));
		}

		internal static Waypoint[] All()
		{
			Waypoint[] all = new Waypoint[WaypointsManager.Count];
			for (int i = 0; i < all.Length; i++)
				all[i] = WaypointsManager.Get(i);
			return all;
		}
	}
}
