using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DorsaVia.Windows.Forms;
using GeoFramework;
using GPSmeter.Core;
using GPSmeter.Tabs;
using Xunit;

namespace GPSmeter.Tests
{
	/// <summary>
	/// The main form, built as Program.Run builds it but never shown: showing it would run Load,
	/// whose trial hint is modal.
	/// </summary>
	[Collection("GPSinterface")]
	public class MainFormTests
	{
		const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

		static void Call(object o, Type type, string method, object argument)
		{
			type.GetMethod(method, Hidden).Invoke(o, new object[] { argument });
		}

		/// <summary>
		/// A tap on item id: pressed and released on the item, after scrolling it into view.
		/// </summary>
		static void Tap(HorizontalTouchIconBar bar, int id)
		{
			bar.ActiveID = id;
			int x = id * bar.ItemWidth - CoreJobs.Field<int>(bar, "scroll") + bar.ItemWidth / 2;
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, bar.Height / 2, 0);
			Call(bar, typeof(Control), "OnMouseDown", e);
			Call(bar, typeof(Control), "OnMouseUp", e);
		}

		[Fact]
		public void TouchBarSwitchesToEveryModule()
		{
			// The default bar order (the tibi_*_pos defaults 0..12).
			Type[] modules = { typeof(Measurements_TAB), typeof(TrackView_TAB), typeof(Waypoints_TAB), typeof(Details_TAB),
				typeof(Compare_TAB), typeof(Graphicals_TAB), typeof(MEdit_TAB), typeof(Stopwatch_TAB), typeof(QuickMeasurement),
				typeof(Motion_TAB), typeof(GeoFence_TAB), typeof(Warnings_TAB), typeof(Device_TAB) };
			using (GPSmeter_WM wm = new GPSmeter_WM())
			{
				HorizontalTouchIconBar bar = CoreJobs.Field<HorizontalTouchIconBar>(wm, "htib");
				Assert.Equal(modules.Length, bar.Items.Count);
				// The one-time measurement shows a modal hint when it is created.
				Timer answer = CoreJobs.Answer(DialogResult.OK);
				// From the last item back, so the bar scrolls both ways.
				for (int id = modules.Length - 1; id >= 0; id--)
				{
					Tap(bar, id);
					Assert.IsType(modules[id], wm.Controls[0]);
					Assert.True(wm.Controls[0].Enabled);
					Assert.False(CoreJobs.Field<Control>(wm, "module_announcer").Visible);
					Assert.Equal(id, ConfigManager.lastmodule);
				}
				answer.Dispose();
			}
		}

		[Fact]
		public void ScreenOffAndRunInBackgroundReturn()
		{
			using (GPSmeter_WM wm = new GPSmeter_WM())
			{
				// keybd_event, FindWindow and ShowWindow come from coredll through the dllmap.
				CoreJobs.Field<MenuItem>(wm, "MI_screenoff").PerformClick();
				Assert.False(MeasurementsManager.KeepLightOn);
				MeasurementsManager.KeepLightOn = true;
				wm.Minimize();
			}
		}

		[Fact]
		public void ExitSavesSettingsMeasurementsAndWaypointsAndClearsTheTileCache()
		{
			string cfg = Path.Combine(Functions.Homepath, "GPSmeter.cfg");
			File.Delete(cfg);
			Measurement m = new Measurement("Exit", "");
			MeasurementsManager.Add(m);
			Waypoint w = new Waypoint(new Position3D(new Latitude(47.1), new Longitude(8.2), Distance.FromMeters(440)));
			// Changed since its last save, as the import leaves it.
			w.Name = "Exit";
			WaypointsManager.Add(w);
			// A tile the map view cached, to be cleared with "Auto clear cache" on.
			ConfigManager.onlinemaps_autoclearcache = true;
			string tile = Path.Combine(Functions.Homepath, "_mapcache", "VirtualEarthMapSession", "0_0_0.tile");
			Directory.CreateDirectory(Path.GetDirectoryName(tile));
			File.WriteAllText(tile, "");
			try
			{
				using (GPSmeter_WM wm = new GPSmeter_WM())
				{
					Tap(CoreJobs.Field<HorizontalTouchIconBar>(wm, "htib"), ConfigManager.tibi_mapview_position);
					ConfigManager.lastmodule = 7;
					// Menu > Exit closes the form, which runs this handler.
					Call(wm, typeof(Form), "OnClosing", new CancelEventArgs());
				}
				Assert.True(File.Exists(m.DBFilename));
				Assert.True(File.Exists(w.Filename));
				Assert.True(File.Exists(cfg));
				Assert.False(File.Exists(tile));
				ConfigManager.lastmodule = 0;
				ConfigManager.LoadConfigData();
				Assert.Equal(7, ConfigManager.lastmodule);
			}
			finally
			{
				// Deleting from the stores deletes the files.
				MeasurementsManager.RemoveAt(MeasurementsTests.IndexOf(m));
				for (int i = WaypointsManager.Count - 1; i >= 0; i--)
					if (WaypointsManager.Get(i) == w)
						WaypointsManager.RemoveAt(i);
				File.Delete(cfg);
				ConfigManager.LoadConfigData();
			}
		}
	}
}
