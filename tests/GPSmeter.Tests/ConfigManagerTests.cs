/*
 * Tests the settings store ConfigManager against the real GPSmeter.cfg beside the program,
 * together with the tabs, controls and GPS interface that read those settings. ConfigManager's
 * settings are static and shared by every test, so each test starts and ends by deleting the file
 * and reloading. Most tests save, reload as a next start would, and then check the values that
 * come back. The GeoFence tab and the map control are driven through CoreJobs.Call and
 * CoreJobs.Field, which reach their non-public members by name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DorsaVia.GPS;
using GeoFramework;
using GPSmeter.Tabs;
using Xunit;

namespace GPSmeter.Tests
{
	public class ConfigManagerTests : IDisposable
	{
		/// <summary>
		/// Deleting this file is how the tests return to a first start.
		/// </summary>
		static readonly string CfgFile = Path.Combine(Functions.Homepath, "GPSmeter.cfg");

		/// <summary>
		/// xUnit builds a new instance for each test, so this reset runs before every test.
		/// </summary>
		public ConfigManagerTests()
		{
			// Every test starts as a first start: no settings file beside the program.
			File.Delete(CfgFile);
			ConfigManager.LoadConfigData();
		}

		/// <summary>
		/// Runs after each test. Reloading without a file undoes that test's changes to the shared
		/// static settings before the next test runs.
		/// </summary>
		public void Dispose()
		{
			File.Delete(CfgFile);
			ConfigManager.LoadConfigData();
		}

		[Fact]
		public void FirstStartWithoutFileGivesTheDefaults()
		{
			// With no file, the loaded values are expected to be the built-in defaults checked
			// below.
			Assert.True(ConfigManager.IsFirststart);
			Assert.Equal("EN", ConfigManager.LangID);
			Assert.Equal("", ConfigManager.quid);
			Assert.True(ConfigManager.showtoprow);
			Assert.Equal(12, ConfigManager.tibi_gps_position);
			Assert.Equal(Color.Black.ToArgb(), ConfigManager.trackgraphic_trackcolor.ToArgb());
			Assert.Equal(52, ConfigManager.GeoFenceCenter.Latitude.DecimalDegrees);
			Assert.Equal(100, ConfigManager.GeoFenceRadius.ToMeters().Value);
			Assert.Equal(13.390389, ConfigManager.mapview_lastcenter_lon);
			Assert.Equal("4800", ConfigManager.GPS_BAUD);
		}

		[Fact]
		public void SettingsOfEveryTypeSurviveSaveAndNextStart()
		{
			DateTime start = DateTime.Now.AddDays(-2);
			// Drops sub-second ticks (TicksPerSecond is 10,000,000) so the exact compare after the
			// reload holds. For example, 12:00:05.734 becomes 12:00:05.
			start = start.AddTicks(-(start.Ticks % TimeSpan.TicksPerSecond));

			ConfigManager.showtoprow = false;
			ConfigManager.tibi_gps_position = 3;
			ConfigManager.trackgraphic_trackcolor = Color.FromArgb(200, 10, 20, 30);
			ConfigManager.sDT = start;
			ConfigManager.mapview_lastcenter_lat = 48.137154;
			ConfigManager.GPS_COM = "/dev/ttyUSB0";
			ConfigManager.SpeedUnit = ConfigManager.SpeedUnits.Knots;
			// The fence is saved from the live GeoFence, as the GeoFence tab sets it.
			ConfigManager.GeoFence.SetFence(new Position(new Latitude(47.5), new Longitude(8.25)), Distance.FromMeters(250));
			// Saving and then loading stands for quitting and starting again. The asserts after it
			// prove each value came back from the file.
			ConfigManager.SaveConfigData();

			ConfigManager.LoadConfigData();
			Assert.False(ConfigManager.showtoprow);
			Assert.Equal(3, ConfigManager.tibi_gps_position);
			Assert.Equal(Color.FromArgb(200, 10, 20, 30).ToArgb(), ConfigManager.trackgraphic_trackcolor.ToArgb());
			Assert.Equal(start, ConfigManager.sDT);
			Assert.Equal(48.137154, ConfigManager.mapview_lastcenter_lat);
			Assert.Equal("/dev/ttyUSB0", ConfigManager.GPS_COM);
			Assert.Equal(ConfigManager.SpeedUnits.Knots, ConfigManager.SpeedUnit);
			Assert.Equal(47.5, ConfigManager.GeoFenceCenter.Latitude.DecimalDegrees);
			Assert.Equal(8.25, ConfigManager.GeoFenceCenter.Longitude.DecimalDegrees);
			Assert.Equal(250, ConfigManager.GeoFenceRadius.ToMeters().Value);
		}

		[Fact]
		public void GeoFenceTabActivatesTheFenceSavedBeforeTheStart()
		{
			ConfigManager.GeoFence.SetFence(new Position(new Latitude(47.5), new Longitude(8.25)), Distance.FromMeters(250));
			ConfigManager.SaveConfigData();
			ConfigManager.LoadConfigData();
			// The tab is created after the reload, so it sees the fence that was saved.
			using (GeoFence_TAB tab = new GeoFence_TAB())
			{
				// Taps on "Circular fence" and Activate.
				CoreJobs.Call(CoreJobs.Field<RadioButton>(tab, "RAB_circular"), typeof(Control), "OnClick", EventArgs.Empty);
				CoreJobs.Call(CoreJobs.Field<Button>(tab, "BTN_action"), typeof(Control), "OnClick", EventArgs.Empty);
				// Activate should start the fence. Stopping it here keeps a running fence from
				// carrying into later tests.
				Assert.True(ConfigManager.GeoFence.IsRunning);
				ConfigManager.GeoFence.Stop();
			}
			Assert.Equal(47.5, ConfigManager.GeoFence.CurrentCenter.Latitude.DecimalDegrees);
			Assert.Equal(250, ConfigManager.GeoFence.CurrentRadius.ToMeters().Value);

			// The radius dialog hands back the radius it was given, not its rounded display.
			using (EnterDistance_Dialog radius = new EnterDistance_Dialog())
			{
				radius.Distance = Distance.FromMeters(250.4);
				// This compares to 9 decimal places, so the 0.4 m must survive any rounding in the
				// dialog's display.
				Assert.Equal(250.4, radius.Distance.ToMeters().Value, 9);
			}
		}

		[Fact]
		public void MapViewDropsThePolygonFenceImageForACircle()
		{
			PositionCollection triangle = new PositionCollection();
			triangle.Add(new Position(new Latitude(47.5), new Longitude(8.24)));
			triangle.Add(new Position(new Latitude(47.5), new Longitude(8.26)));
			triangle.Add(new Position(new Latitude(47.51), new Longitude(8.25)));
			// The three points make a small triangle, so the fence is a polygon rather than a
			// circle.
			ConfigManager.GeoFence.SetFence(triangle);
			ConfigManager.GeoFence.Start();
			try
			{
				using (GPSmeter.Controls.TrackGraphic_CTRL map = new GPSmeter.Controls.TrackGraphic_CTRL())
				using (Bitmap screen = new Bitmap(240, 160))
				using (Graphics g = Graphics.FromImage(screen))
				{
					map.Size = screen.Size;
					// Draws the control once onto the bitmap before its private methods are
					// called.
					map.DrawToBitmap(screen, map.ClientRectangle);
					CoreJobs.Call(map, typeof(GPSmeter.Controls.TrackGraphic_CTRL), "CreateCurrentGFImage", null);
					Assert.NotNull(CoreJobs.Field<Image>(map, "currentGFImage"));
					// A circle is drawn directly; the polygon's image is dropped, so a polygon later is built anew.
					ConfigManager.GeoFence.SetFence(new Position(new Latitude(47.5), new Longitude(8.25)), Distance.FromMeters(250));
					CoreJobs.Call(map, typeof(GPSmeter.Controls.TrackGraphic_CTRL), "DrawCurrentGeoFence", g);
					Assert.Null(CoreJobs.Field<Image>(map, "currentGFImage"));
				}
			}
			finally
			{
				// Runs even when an assert fails, so the fence started above never stays running.
				ConfigManager.GeoFence.Stop();
			}
		}

		[Fact]
		public void StoredPrecisionLimitsApplyFromTheStart()
		{
			ConfigManager.maxhdop = 2;
			ConfigManager.maxvdop = 3;
			ConfigManager.SaveConfigData();
			// After the reload, the stored limits are expected to be in GPSinterface already,
			// without any further call.
			ConfigManager.LoadConfigData();
			Assert.Equal(2, GPSinterface.CurrentMaximumHDOP);
			Assert.Equal(3, GPSinterface.CurrentMaximumVDOP);
		}

		[Fact]
		public void LanguageSwitchTranslatesMenuTexts()
		{
			ConfigManager.LangID = "DE";
			Assert.Equal("Messungen", ConfigManager.myLanguageManager.Translate("Measurements"));
			Assert.Equal("Beenden", ConfigManager.myLanguageManager.Translate("Exit"));
			// A text with no translation comes back unchanged.
			Assert.Equal("No such text", ConfigManager.myLanguageManager.Translate("No such text"));

			ConfigManager.LangID = "RU";
			Assert.Equal("Выход", ConfigManager.myLanguageManager.Translate("Exit"));
			// Switching back to EN gives the English texts again.
			ConfigManager.LangID = "EN";
			Assert.Equal("Exit", ConfigManager.myLanguageManager.Translate("Exit"));
		}

		[Fact]
		public void WrongRegistrationCodeLeavesTheCopyUnregistered()
		{
			// An unknown key must not register the copy.
			ConfigManager.regcode = "not-an-unlock-key";
			Assert.False(ConfigManager.IsRegistered);
		}
	}
}
