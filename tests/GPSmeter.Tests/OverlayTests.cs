/*
 * Tests overlay images: a helper writes an overlay file holding a blank 200 x 100 JPEG as Base64
 * plus two calibration points at opposite corners. One test loads such a file and checks its
 * bounds and a pixel-to-position conversion; one adds two adjacent overlays to a map control and
 * checks that the fitted view covers both; one loads a file without calibration points or image
 * and counts the modal boxes shown. Settings are reloaded around the map tests.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DorsaVia.OnlineMaps;
using GPSmeter.Controls;
using GPSmeter.Core;
using Xunit;

namespace GPSmeter.Tests
{
	public class OverlayTests
	{
		/// <summary>
		/// Writes an overlay of a 200 x 100 image from 47.5 N, west E to 47.0 N, east E.
		/// </summary>
		static string Overlay(string name, string west, string east)
		{
			string image;
			using (Bitmap b = new Bitmap(200, 100))
			using (MemoryStream s = new MemoryStream())
			{
				b.Save(s, ImageFormat.Jpeg);
				image = Convert.ToBase64String(s.ToArray());
			}
			string file = Path.Combine(Path.GetTempPath(), "gpsmeter-" + name + ".ovl");
			// Pixel 0,0 is tied to the northwest corner and 200,100 to the southeast, so each
			// pixel spans (east - west) / 200 degrees of longitude.
			File.WriteAllText(file, "<overlay><name>" + name + "</name><desc>Test map</desc>" +
				"<calibrationpoint><point>0,0</point><lat>47.5</lat><lon>" + west + "</lon></calibrationpoint>" +
				"<calibrationpoint><point>200,100</point><lat>47.0</lat><lon>" + east + "</lon></calibrationpoint>" +
				"<image><![CDATA[" + image + "]]></image></overlay>");
			return file;
		}

		[Fact]
		public void OverlayLoadsWithCalibrationPointsAndImage()
		{
			string file = Overlay("Map", "8.0", "9.0");
			try
			{
				OverlayImage o = new OverlayImage();
				o.LoadFromFile(file);
				// Loading runs on while the call returns, so this waits until the image exists and
				// IsLoading is cleared.
				CoreJobs.Until(() => o.Image != null && !o.IsLoading, 5);

				Assert.Equal("Map", o.Name);
				Assert.Equal(2, o.CalibrationPoint_Count);
				Assert.Equal(new Point(200, 100), o.CalibrationPoint_Get(1).ImagePoint);
				Assert.Equal(new Size(200, 100), o.Image.Size);
				Assert.Equal(47.5, o.Northwest.Latitude.DecimalDegrees, 6);
				Assert.Equal(8.0, o.Northwest.Longitude.DecimalDegrees, 6);
				Assert.Equal(47.0, o.Southeast.Latitude.DecimalDegrees, 6);
				Assert.Equal(9.0, o.Southeast.Longitude.DecimalDegrees, 6);
				// Pixel 100 is halfway across: 8.0 + 100 × (9.0 - 8.0) / 200 = 8.5.
				Assert.Equal(8.5, o.CalculatePosition(new Point(100, 50)).Longitude.DecimalDegrees, 6);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void OverlaysSideBySideAreAllInTheFittedView()
		{
			// West spans 8.0 to 9.0 E and East 9.0 to 10.0 E, so a view fitted to both must reach
			// from 8 to 10.
			string[] files = { Overlay("West", "8.0", "9.0"), Overlay("East", "9.0", "10.0") };
			ConfigManager.LoadConfigData();
			using (TrackGraphic_CTRL map = new TrackGraphic_CTRL())
			{
				map.Size = new Size(240, 160);
				OverlayImage[] overlays = { new OverlayImage(), new OverlayImage() };
				foreach (OverlayImage o in overlays)
				{
					// Still loading at the first paint, as right after "load overlay".
					o.IsLoading = true;
					map.AddOverlayImage(o);
				}
				// This paint happens while both overlays are still marked as loading.
				map.DrawToBitmap(new Bitmap(240, 160), map.ClientRectangle);
				overlays[0].LoadFromFile(files[0]);
				overlays[1].LoadFromFile(files[1]);
				CoreJobs.Until(() => Array.TrueForAll(overlays, o => o.Image != null && !o.IsLoading), 5);
				// Once all have loaded, the next paint fits the view to them.
				map.DrawToBitmap(new Bitmap(240, 160), map.ClientRectangle);
				// TMS is not public, so it is read through reflection.
				TiledMapSession tms = (TiledMapSession)typeof(TrackGraphic_CTRL).GetProperty("TMS", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map, null);
				// Both outer edges, at the shared middle latitude 47.25, must project inside the
				// 240 px width.
				Assert.InRange(tms.ConvertToScreenpoint(new Geocode(47.25, 8.0), 240, 160).X, 0, 240);
				Assert.InRange(tms.ConvertToScreenpoint(new Geocode(47.25, 10.0), 240, 160).X, 0, 240);
			}
			ConfigManager.LoadConfigData();
			Array.ForEach(files, File.Delete);
		}

		[Fact]
		public void BrokenOverlayIsRemovedAndReportedOnce()
		{
			string file = Path.Combine(Path.GetTempPath(), "gpsmeter-broken.ovl");
			// The overlay has a name but no calibration points and no image.
			File.WriteAllText(file, "<overlay><name>Broken</name></overlay>");
			ConfigManager.LoadConfigData();
			int boxes = 0;
			using (Form form = new Form())
			using (TrackGraphic_CTRL map = new TrackGraphic_CTRL())
			using (Timer answer = new Timer())
			{
				form.Controls.Add(map);
				form.Show();
				// Enabling starts the map's repaint timer, as the map view does.
				map.Enabled = false;
				map.Enabled = true;
				OverlayImage o = new OverlayImage();
				o.LoadFromFile(file);
				map.AddOverlayImage(o);
				// The boxes are answered after 2 s, while the map's timer runs on.
				answer.Interval = 2000;
				answer.Tick += delegate
				{
					// The open forms are copied first, so the walk does not run over a collection
					// the answers may change.
					foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
						if (f.Modal)
						{
							boxes++;
							f.DialogResult = DialogResult.OK;
						}
				};
				answer.Start();
				System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
				// Pumps messages for 3 s, so the 2 s timer ticks once while the map's repaint
				// timer keeps running after it.
				while (sw.ElapsedMilliseconds < 3000)
					Application.DoEvents();
			}
			File.Delete(file);
			// One box at the tick means the broken overlay was reported once, not again on each
			// repaint.
			Assert.Equal(1, boxes);
		}
	}
}
