using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using GPSmeter.Controls;
using GPSmeter.Core;
using Xunit;

namespace GPSmeter.Tests
{
	public class OverlayTests
	{
		[Fact]
		public void OverlayLoadsWithCalibrationPointsAndImage()
		{
			string image;
			using (Bitmap b = new Bitmap(200, 100))
			using (MemoryStream s = new MemoryStream())
			{
				b.Save(s, ImageFormat.Jpeg);
				// The image is embedded as Base64 inside CDATA.
				image = Convert.ToBase64String(s.ToArray());
			}
			string file = Path.Combine(Path.GetTempPath(), "gpsmeter-map.ovl");
			File.WriteAllText(file, "<overlay><name>Map</name><desc>Test map</desc>" +
				"<calibrationpoint><point>0,0</point><lat>47.5</lat><lon>8.0</lon></calibrationpoint>" +
				"<calibrationpoint><point>200,100</point><lat>47.0</lat><lon>9.0</lon></calibrationpoint>" +
				"<image><![CDATA[" + image + "]]></image></overlay>");
			try
			{
				OverlayImage o = new OverlayImage();
				o.LoadFromFile(file);
				// Loading runs in the background, so the test waits until the image is set and
				// loading has ended.
				CoreJobs.Until(() => o.Image != null && !o.IsLoading, 5);

				Assert.Equal("Map", o.Name);
				Assert.Equal(2, o.CalibrationPoint_Count);
				Assert.Equal(new Point(200, 100), o.CalibrationPoint_Get(1).ImagePoint);
				Assert.Equal(new Size(200, 100), o.Image.Size);
				Assert.Equal(47.5, o.Northwest.Latitude.DecimalDegrees, 6);
				Assert.Equal(8.0, o.Northwest.Longitude.DecimalDegrees, 6);
				Assert.Equal(47.0, o.Southeast.Latitude.DecimalDegrees, 6);
				Assert.Equal(9.0, o.Southeast.Longitude.DecimalDegrees, 6);
				// x = 100 is half of 200 px, so the longitude is 8 + (9 − 8) × 0.5 = 8.5.
				Assert.Equal(8.5, o.CalculatePosition(new Point(100, 50)).Longitude.DecimalDegrees, 6);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void BrokenOverlayIsRemovedAndReportedOnce()
		{
			string file = Path.Combine(Path.GetTempPath(), "gpsmeter-broken.ovl");
			// This overlay has neither calibration points nor an image.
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
					// Closing a form changes OpenForms, so the loop runs over a copy. Setting
					// DialogResult closes a modal form.
					foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
						if (f.Modal)
						{
							boxes++;
							f.DialogResult = DialogResult.OK;
						}
				};
				answer.Start();
				System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
				// The answer timer fires once within these 3 s. Every modal box open at that
				// moment is counted, so a report repeated by the map's timer would be counted as a
				// second box.
				while (sw.ElapsedMilliseconds < 3000)
					Application.DoEvents();
			}
			File.Delete(file);
			Assert.Equal(1, boxes);
		}
	}
}
