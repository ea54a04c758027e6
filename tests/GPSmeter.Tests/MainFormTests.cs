using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DorsaVia.Windows.Forms;
using GeoFramework;
using GPSmeter.Controls;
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
		/// <summary>
		/// A tap on item id: pressed and released on the item, after scrolling it into view.
		/// </summary>
		static void Tap(HorizontalTouchIconBar bar, int id)
		{
			bar.ActiveID = id;
			int x = id * bar.ItemWidth - CoreJobs.Field<int>(bar, "scroll") + bar.ItemWidth / 2;
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, bar.Height / 2, 0);
			CoreJobs.Call(bar, typeof(Control), "OnMouseDown", e);
			CoreJobs.Call(bar, typeof(Control), "OnMouseUp", e);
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
		public void GpsModuleStatusList_IsSeveralRowsHigh()
		{
			using (GPSmeter_WM wm = new GPSmeter_WM())
			{
				Tap(CoreJobs.Field<HorizontalTouchIconBar>(wm, "htib"), ConfigManager.tibi_gps_position);
				ListBox list = CoreJobs.Field<ListBox>(wm.Controls[0], "RawDataListBox");
				Assert.True(list.Height >= 5 * list.ItemHeight, list.Height + " px");
			}
		}

		[Fact]
		public void StopwatchStoppedAfterASplit_ShowsTheTotal()
		{
			using (Stopwatch_CTRL watch = new Stopwatch_CTRL())
			{
				Action<string> press = button => CoreJobs.Call(CoreJobs.Field<Control>(watch, button), typeof(Control), "OnClick", EventArgs.Empty);
				Func<double, Func<bool>> past = s => () => { Application.DoEvents(); return CoreJobs.Field<TimeSpan>(watch, "myTS").TotalSeconds >= s; };
				press("BTN_start");
				CoreJobs.Until(past(1.2), 5);
				press("BTN_pause");
				CoreJobs.Until(past(2.4), 5);
				press("BTN_stop");
				Assert.Equal(Stopwatch_CTRL.FormatTimespan(CoreJobs.Field<TimeSpan>(watch, "myTS")), CoreJobs.Field<Label>(watch, "LBL_T").Text);
			}
		}

		[Fact]
		public void GraphOfAConstantSpeed_DrawsItsLineInside()
		{
			// Recorded without the GPS: every point's speed is 0.
			Measurement m = MeasurementsTests.Track("Flat", new DateTime(2001, 2, 3, 4, 5, 8));
			MeasurementsManager.Add(m);
			try
			{
				using (ProgressGraphic_CTRL graph = new ProgressGraphic_CTRL())
				{
					// A resize redraws the current measurement's graph.
					graph.Size = new System.Drawing.Size(240, 150);
					foreach (System.Drawing.Point p in CoreJobs.Field<System.Drawing.Point[]>(graph, "pointsToDraw"))
						Assert.InRange(p.Y, 0, graph.Height);
				}
			}
			finally
			{
				MeasurementsManager.RemoveAt(MeasurementsTests.IndexOf(m));
			}
		}

		[Fact]
		public void TableOfFewPoints_PagesByOneRow()
		{
			Measurement m = MeasurementsTests.Track("Table", new DateTime(2001, 2, 3, 4, 5, 9));
			m.Status = Measurement.MeasurementStatus.Stopped;
			MeasurementsManager.Add(m);
			try
			{
				using (MEdit_TAB table = new MEdit_TAB())
				{
					// With a handle the refill thread fills the grid on this thread, as in the program.
					IntPtr handle = table.Handle;
					Label info = CoreJobs.Field<Label>(table, "LBL_info");
					CoreJobs.Call(CoreJobs.Field<Control>(table, "BTN_right_slow"), typeof(Control), "OnClick", EventArgs.Empty);
					CoreJobs.Until(() => { Application.DoEvents(); return info.Text.EndsWith("[3]"); }, 5);
					Assert.Equal("2 - 3 [3]", info.Text);
				}
			}
			finally
			{
				MeasurementsManager.RemoveAt(MeasurementsTests.IndexOf(m));
			}
		}

		[Fact]
		public void MapViewFollowsTheCurrentMeasurement()
		{
			Measurement track = MeasurementsTests.Track("Map track", new DateTime(2001, 2, 3, 4, 5, 10));
			Measurement two = new Measurement("Map two points", "");
			two.Add(track.Get(0));
			two.Add(track.Get(1));
			try
			{
				using (TrackGraphic_CTRL map = new TrackGraphic_CTRL())
				{
					map.Size = new System.Drawing.Size(240, 160);
					map.DrawToBitmap(new System.Drawing.Bitmap(240, 160), map.ClientRectangle);
					// The marker button pressed twice with no measurement selected adds nothing.
					MeasurementsManager.CurrentMeasurementID = -1;
					TrackGraphic_CTRL.WorkingModes mode = map.CurrentMode;
					map.CurrentMode = TrackGraphic_CTRL.WorkingModes.AddMarker;
					map.CurrentMode = TrackGraphic_CTRL.WorkingModes.AddMarker;
					Assert.Equal(mode, map.CurrentMode);

					// A measurement with too few points for a line leaves no track of the one before.
					MeasurementsManager.Add(track);
					CoreJobs.Call(map, typeof(TrackGraphic_CTRL), "CreateCurrentImage", null);
					Assert.NotNull(CoreJobs.Field<System.Drawing.Image>(map, "currentImage"));
					MeasurementsManager.Add(two);
					CoreJobs.Call(map, typeof(TrackGraphic_CTRL), "CreateCurrentImage", null);
					Assert.Null(CoreJobs.Field<System.Drawing.Image>(map, "currentImage"));
				}
			}
			finally
			{
				MeasurementsManager.RemoveAt(MeasurementsTests.IndexOf(track));
				MeasurementsManager.RemoveAt(MeasurementsTests.IndexOf(two));
			}
		}

		[Fact]
		public void TouchBarSaveWithEveryModuleOffChangesNothing()
		{
			using (TouchBarConfig_Dialog d = new TouchBarConfig_Dialog())
			{
				CoreJobs.Call(d, typeof(Form), "OnLoad", EventArgs.Empty);
				OpenNETCF.Windows.Forms.ListBox2 list = CoreJobs.Field<OpenNETCF.Windows.Forms.ListBox2>(d, "listBox21");
				for (int i = 0; i < list.Items.Count; i++)
				{
					list.SelectedIndex = i;
					CoreJobs.Call(CoreJobs.Field<Button>(d, "BTN_toggle"), typeof(Control), "OnClick", EventArgs.Empty);
				}
				// "Caution!" is answered.
				Timer answer = CoreJobs.Answer(DialogResult.OK);
				CoreJobs.Field<MenuItem>(d, "MI_save").PerformClick();
				answer.Dispose();
			}
			Assert.Equal(0, ConfigManager.tibi_measurements_position);
			Assert.Equal(12, ConfigManager.tibi_gps_position);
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
					CoreJobs.Call(wm, typeof(Form), "OnClosing", new CancelEventArgs());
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

		[Fact]
		public void ExitWithASettingsFileThatCannotBeWrittenStillSavesTheMeasurements()
		{
			string cfg = Path.Combine(Functions.Homepath, "GPSmeter.cfg");
			Measurement m = new Measurement("Exit without settings", "");
			MeasurementsManager.Add(m);
			try
			{
				using (GPSmeter_WM wm = new GPSmeter_WM())
				{
					// A folder in the settings file's place makes its save fail.
					File.Delete(cfg);
					Directory.CreateDirectory(cfg);
					CoreJobs.Call(wm, typeof(Form), "OnClosing", new CancelEventArgs());
				}
				Assert.True(File.Exists(m.DBFilename));
			}
			finally
			{
				Directory.Delete(cfg);
				MeasurementsManager.RemoveAt(MeasurementsTests.IndexOf(m));
				ConfigManager.LoadConfigData();
			}
		}
	}
}
