/*
 * Tests the tiled online map sessions and the map control. The cases cover fetching road tiles
 * through a local proxy and redrawing them from the file cache, a cache-only control that starts
 * no download, the zoom strip's clicks, geocode and screen conversion with panning, zoom clamping,
 * and fitting two points. Draw clears a bitmap to white, renders the session onto it and returns
 * DrawMap's result, which the tests treat as the number of tiles still to arrive; each arrival
 * signals the AutoResetEvent. The Collection attribute keeps these tests apart from others that
 * change the process-wide web proxy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorsaVia.OnlineMaps;
using GPSmeter.Controls;
using Xunit;

namespace GPSmeter.Tests
{
	[Collection("Proxy")]
	public class OnlineMapsTests
	{
		static readonly Geocode Zurich = new Geocode(47.3769, 8.5417);

		static int Draw(TiledMapSession session, Bitmap bitmap, AutoResetEvent arrived)
		{
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				GraphicsRenderer renderer = new GraphicsRenderer();
				renderer.Graphics = g;
				// The callback only signals the event; the caller loops on the returned count and
				// waits for one signal per round.
				return session.DrawMap(renderer, 0, 0, bitmap.Width, bitmap.Height, delegate(object o) { arrived.Set(); }, null);
			}
		}

		[Fact]
		public void RoadMapIsFetchedThroughTheProxyThenDrawnFromTheFileCache()
		{
			VirtualEarthMapSession session = new VirtualEarthMapSession();
			// The file cache is cleared first, so every tile must come through the proxy started
			// below.
			session.ClearFileCache();
			session.Zoom = 12;
			session.CenterMap(Zurich);
			AutoResetEvent arrived = new AutoResetEvent(false);
			Bitmap fetched = new Bitmap(300, 200);
			using (StandInServer server = new StandInServer())
			{
				// Drawing is repeated until nothing is outstanding, and the test fails if a tile
				// takes longer than 10 s.
				while (Draw(session, fetched, arrived) > 0)
					Assert.True(arrived.WaitOne(10000), "a tile did not arrive");
				Assert.Contains("GET http://r", File.ReadAllText(server.LogFile));
			}

			// Only the in-memory tile cache is cleared, so once the server is gone the second draw
			// must come wholly from the file cache, with nothing outstanding.
			session.ClearTileCache();
			Bitmap cached = new Bitmap(300, 200);
			Assert.Equal(0, Draw(session, cached, arrived));
			bool road = false;
			// Every pixel must be covered (not the white background) and identical in both draws,
			// and at least one must be the road grey 128,128,128.
			for (int x = 0; x < 300; x++)
			{
				for (int y = 0; y < 200; y++)
				{
					Color c = fetched.GetPixel(x, y);
					Assert.NotEqual(Color.White.ToArgb(), c.ToArgb());
					Assert.Equal(c, cached.GetPixel(x, y));
					road |= c.ToArgb() == Color.FromArgb(128, 128, 128).ToArgb();
				}
			}
			Assert.True(road);
		}

		[Fact]
		public void MapViewWithCacheOnlyFetchesNoTile()
		{
			ConfigManager.LoadConfigData();
			// The flag is set after loading so it takes effect; the final LoadConfigData restores
			// the stored value.
			ConfigManager.onlinemaps_usecacheonly = true;
			using (TrackGraphic_CTRL map = new TrackGraphic_CTRL())
			{
				map.OnlineMapMode = TrackGraphic_CTRL.OnlineMapModes.Road;
				map.ClearAllCaches();
				map.Size = new Size(240, 160);
				// Drawing to a bitmap forces a paint without showing the control.
				map.DrawToBitmap(new Bitmap(240, 160), map.ClientRectangle);
				// A download is listed from its start until it ends.
				HttpMapSession road = CoreJobs.Field<VirtualEarthMapSession>(map, "tm_ROAD");
				// The private myDownloads set of the road session is read by reflection.
				Assert.Empty((HashSet<Key>)typeof(HttpMapSession).GetField("myDownloads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(road));
			}
			ConfigManager.LoadConfigData();
		}

		[Fact]
		public void ZoomStripZoomsInOnItsUpperHalfAndOutOnItsLower()
		{
			ConfigManager.LoadConfigData();
			using (TrackGraphic_CTRL map = new TrackGraphic_CTRL())
			{
				map.Size = new Size(240, 160);
				// The strip is loaded with the first paint, at the left edge, vertically centred.
				map.DrawToBitmap(new Bitmap(240, 160), map.ClientRectangle);
				int zoom = ConfigManager.mapview_lastzoom;
				// OnMouseDown is raised by reflection at x = 10; y = 50 is above and y = 110 below
				// the control's vertical centre of 80.
				CoreJobs.Call(map, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 50, 0));
				Assert.Equal(zoom + 1, ConfigManager.mapview_lastzoom);
				CoreJobs.Call(map, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 110, 0));
				Assert.Equal(zoom, ConfigManager.mapview_lastzoom);
			}
			ConfigManager.LoadConfigData();
		}

		[Fact]
		public void GeocodesAndScreenPointsConvertBothWays()
		{
			VirtualEarthMapSession session = new VirtualEarthMapSession();
			// At zoom 0 the world is one tile of 256 px; Mercator puts 85.0511° N, 180° W at its corner.
			session.Zoom = 0;
			session.CenterMap(new Geocode(0, 0));
			Assert.Equal(new Point(0, 0), session.ConvertToScreenpoint(new Geocode(85.0511287798, -180), 256, 256));
			Assert.Equal(new Point(128, 128), session.ConvertToScreenpoint(new Geocode(0, 0), 256, 256));

			session.Zoom = 15;
			session.CenterMap(Zurich);
			Assert.Equal(new Point(160, 120), session.ConvertToScreenpoint(Zurich, 320, 240));
			Geocode g = new Geocode(47.38, 8.55);
			Point p = session.ConvertToScreenpoint(g, 320, 240);
			Geocode back = session.ConvertFromScreenpoint(p, 320, 240);
			// One pixel at zoom 15 is about 0.00004°.
			Assert.InRange(back.Latitude - g.Latitude, -0.00004, 0.00004);
			Assert.InRange(back.Longitude - g.Longitude, -0.00004, 0.00004);
			// Converting back must land on the same pixel, so the rounding is stable in both
			// directions.
			Assert.Equal(p, session.ConvertToScreenpoint(back, 320, 240));

			// Panning moves the map with the finger.
			session.Pan(30, -20);
			Assert.Equal(new Point(p.X + 30, p.Y - 20), session.ConvertToScreenpoint(g, 320, 240));
		}

		[Fact]
		public void ZoomStaysWithinItsLimits()
		{
			VirtualEarthMapSession session = new VirtualEarthMapSession();
			// Out-of-range zooms are clamped to 0..20 rather than rejected, and ZoomIn or ZoomOut
			// at a limit leaves the zoom unchanged.
			session.Zoom = 25;
			Assert.Equal(20, session.Zoom);
			Assert.False(session.CanZoomIn);
			session.ZoomIn();
			Assert.Equal(20, session.Zoom);

			session.Zoom = -3;
			Assert.Equal(0, session.Zoom);
			Assert.False(session.CanZoomOut);
			session.ZoomOut();
			Assert.Equal(0, session.Zoom);
		}

		[Fact]
		public void FittingTakesTheClosestZoomThatShowsAllPoints()
		{
			VirtualEarthMapSession session = new VirtualEarthMapSession();
			Geocode a = new Geocode(47.40, 8.50), b = new Geocode(47.35, 8.60);
			Func<bool> bothShown = delegate
			{
				// The rectangle is 321 by 241 because Rectangle.Contains excludes its right and
				// bottom edges, so points at x = 320 or y = 240 still count as shown.
				Rectangle screen = new Rectangle(0, 0, 321, 241);
				return screen.Contains(session.ConvertToScreenpoint(a, 320, 240)) && screen.Contains(session.ConvertToScreenpoint(b, 320, 240));
			};
			// 19 is the highest zoom allowed; one step further in must lose a point, which shows
			// the fitted zoom is the closest one that shows both.
			session.FitPOIToDimensions(320, 240, 19, a, b);
			Assert.True(bothShown());
			session.ZoomIn();
			Assert.False(bothShown());

			// Points close together stop at the highest zoom allowed.
			session.FitPOIToDimensions(320, 240, 19, a, a);
			// The same point twice has no extent, so fitting goes up to the cap of 19.
			Assert.Equal(19, session.Zoom);
		}
	}
}
