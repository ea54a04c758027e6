using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// A map made of 256 × 256 pixel tiles in the Web Mercator projection. It holds the zoom
	/// level and the centre, converts between geocodes and screen points, draws the visible
	/// tiles and keeps the tiles it got in memory.
	/// </summary>
	public abstract class TiledMapSession
	{
		const int TileSize = 256;
		const int MinZoom = 0;
		const int MaxZoom = 20;
		// Beyond this latitude Web Mercator leaves the square world map.
		const double MaxLatitude = 85.05112878;

		int myZoom = MinZoom;
		Geocode myCenter = new Geocode(0, 0);
		Dictionary<Key, TileData> myTiles = new Dictionary<Key, TileData>();

		#region Zoom and centre

		/// <summary>
		/// The zoom level, kept between 0 (the whole world in one tile) and 20.
		/// </summary>
		public int Zoom
		{
			get { return myZoom; }
			set { myZoom = System.Math.Max(MinZoom, System.Math.Min(MaxZoom, value)); }
		}

		public bool CanZoomIn
		{
			get { return myZoom < MaxZoom; }
		}

		public bool CanZoomOut
		{
			get { return myZoom > MinZoom; }
		}

		/// <summary>
		/// One level closer; the centre stays.
		/// </summary>
		public void ZoomIn()
		{
			Zoom = myZoom + 1;
		}

		/// <summary>
		/// One level farther; the centre stays.
		/// </summary>
		public void ZoomOut()
		{
			Zoom = myZoom - 1;
		}

		/// <summary>
		/// Puts the geocode into the middle of the map.
		/// </summary>
		public void CenterMap(Geocode center)
		{
			SetCenter(LongitudeToPixel(center.Longitude), LatitudeToPixel(center.Latitude));
		}

		/// <summary>
		/// Moves the map with the finger: the point under it moves dx pixels right and dy down.
		/// </summary>
		public void Pan(int dx, int dy)
		{
			SetCenter(LongitudeToPixel(myCenter.Longitude) - dx, LatitudeToPixel(myCenter.Latitude) - dy);
		}

		/// <summary>
		/// Sets the centre from world pixels of the current zoom. It stays between the northern
		/// and southern edges of the map; its longitude is brought into -180 to 180.
		/// </summary>
		void SetCenter(double x, double y)
		{
			double size = WorldSize;
			y = System.Math.Max(0, System.Math.Min(size, y));
			double longitude = PixelToLongitude(x) % 360;
			if (longitude >= 180)
				longitude -= 360;
			if (longitude < -180)
				longitude += 360;
			myCenter = new Geocode(PixelToLatitude(y), longitude);
		}

		#endregion

		#region Geocodes and points

		/// <summary>
		/// Offset in pixels of the geocode from the centre of the map.
		/// </summary>
		public Point GeocodeToCenterRelativePoint(Geocode geocode)
		{
			return new Point((int)System.Math.Round(LongitudeToPixel(geocode.Longitude) - LongitudeToPixel(myCenter.Longitude)), (int)System.Math.Round(LatitudeToPixel(geocode.Latitude) - LatitudeToPixel(myCenter.Latitude)));
		}

		/// <summary>
		/// The pixel of the geocode on a screen of the given size whose middle (width / 2,
		/// height / 2) shows the centre of the map.
		/// </summary>
		public Point ConvertToScreenpoint(Geocode geocode, int width, int height)
		{
			Point p = GeocodeToCenterRelativePoint(geocode);
			return new Point(p.X + width / 2, p.Y + height / 2);
		}

		/// <summary>
		/// The geocode shown at a pixel of a screen of the given size; the inverse of
		/// ConvertToScreenpoint.
		/// </summary>
		public Geocode ConvertFromScreenpoint(Point point, int width, int height)
		{
			double x = LongitudeToPixel(myCenter.Longitude) + point.X - width / 2;
			double y = LatitudeToPixel(myCenter.Latitude) + point.Y - height / 2;
			return new Geocode(PixelToLatitude(y), PixelToLongitude(x));
		}

		/// <summary>
		/// Centres the map on the box around the geocodes and takes the closest zoom, up to
		/// maxZoom, at which the box fits into width × height pixels. If it fits at no zoom, the
		/// zoom is 0.
		/// </summary>
		public void FitPOIToDimensions(int width, int height, int maxZoom, params Geocode[] geocodes)
		{
			double north = geocodes[0].Latitude, south = north;
			double west = geocodes[0].Longitude, east = west;
			foreach (Geocode g in geocodes)
			{
				north = System.Math.Max(north, g.Latitude);
				south = System.Math.Min(south, g.Latitude);
				west = System.Math.Min(west, g.Longitude);
				east = System.Math.Max(east, g.Longitude);
			}

			int zoom = System.Math.Min(maxZoom, MaxZoom);
			for (; zoom > MinZoom; zoom--)
			{
				myZoom = zoom;
				if (LongitudeToPixel(east) - LongitudeToPixel(west) <= width && LatitudeToPixel(south) - LatitudeToPixel(north) <= height)
					break;
			}
			Zoom = zoom;
			SetCenter((LongitudeToPixel(west) + LongitudeToPixel(east)) / 2, (LatitudeToPixel(north) + LatitudeToPixel(south)) / 2);
		}

		double WorldSize
		{
			get { return TileSize * (double)(1 << myZoom); }
		}

		double LongitudeToPixel(double longitude)
		{
			return (longitude + 180) / 360 * WorldSize;
		}

		double LatitudeToPixel(double latitude)
		{
			latitude = System.Math.Max(-MaxLatitude, System.Math.Min(MaxLatitude, latitude));
			double sin = System.Math.Sin(latitude * System.Math.PI / 180);
			return (0.5 - System.Math.Log((1 + sin) / (1 - sin)) / (4 * System.Math.PI)) * WorldSize;
		}

		double PixelToLongitude(double x)
		{
			return x / WorldSize * 360 - 180;
		}

		double PixelToLatitude(double y)
		{
			double n = System.Math.PI * (1 - 2 * y / WorldSize);
			return System.Math.Atan(System.Math.Sinh(n)) * 180 / System.Math.PI;
		}

		#endregion

		#region Tiles

		/// <summary>
		/// When set, only the tiles at hand are drawn; none is fetched.
		/// </summary>
		public bool UseCacheOnly { get; set; }

		/// <summary>
		/// Gives the tile if it is at hand. Otherwise it returns null and may fetch the tile; when
		/// the tile arrives, callback(state) is invoked on a worker thread.
		/// </summary>
		public abstract TileData GetTile(Key key, IMapRenderer renderer, WaitCallback callback, object state);

		/// <summary>
		/// Deletes the tiles the session keeps in files.
		/// </summary>
		public abstract void ClearFileCache();

		/// <summary>
		/// Draws the tiles of the map around the centre into the rectangle (x, y, width, height)
		/// of the renderer. Returns the number of visible tiles that are not at hand yet; the
		/// callback tells when one of them arrives.
		/// </summary>
		public int DrawMap(IMapRenderer renderer, int x, int y, int width, int height, WaitCallback callback, object state)
		{
			int count = 1 << myZoom;
			double left = LongitudeToPixel(myCenter.Longitude) - width / 2;
			double top = LatitudeToPixel(myCenter.Latitude) - height / 2;
			int firstX = (int)System.Math.Floor(left / TileSize);
			int lastX = (int)System.Math.Floor((left + width - 1) / TileSize);
			int firstY = System.Math.Max(0, (int)System.Math.Floor(top / TileSize));
			int lastY = System.Math.Min(count - 1, (int)System.Math.Floor((top + height - 1) / TileSize));

			int missing = 0;
			for (int ty = firstY; ty <= lastY; ty++)
			{
				for (int tx = firstX; tx <= lastX; tx++)
				{
					// East and west of the world the map repeats.
					Key key = new Key(((tx % count) + count) % count, ty, myZoom);
					TileData tile = GetTile(key, renderer, callback, state);
					if (tile == null)
					{
						missing++;
						continue;
					}
					renderer.DrawBitmap(tile.Image, new Rectangle(x + (int)System.Math.Round(tx * TileSize - left), y + (int)System.Math.Round(ty * TileSize - top), TileSize, TileSize));
				}
			}
			return missing;
		}

		/// <summary>
		/// The tile kept in memory for the key, or null; a tile found counts as used now.
		/// </summary>
		protected TileData FindTile(Key key)
		{
			lock (myTiles)
			{
				TileData tile;
				if (!myTiles.TryGetValue(key, out tile))
					return null;
				tile.LastUsed = Environment.TickCount;
				return tile;
			}
		}

		/// <summary>
		/// Keeps a tile in memory.
		/// </summary>
		protected void StoreTile(Key key, TileData tile)
		{
			lock (myTiles)
			{
				TileData old;
				if (myTiles.TryGetValue(key, out old))
					old.Image.Dispose();
				myTiles[key] = tile;
			}
		}

		/// <summary>
		/// Drops the tiles in memory that were not used in the last milliseconds.
		/// </summary>
		public void ClearAgedTiles(int milliseconds)
		{
			int now = Environment.TickCount;
			lock (myTiles)
			{
				List<Key> aged = new List<Key>();
				foreach (KeyValuePair<Key, TileData> pair in myTiles)
				{
					if (unchecked(now - pair.Value.LastUsed) > milliseconds)
						aged.Add(pair.Key);
				}
				foreach (Key key in aged)
				{
					myTiles[key].Image.Dispose();
					myTiles.Remove(key);
				}
			}
		}

		/// <summary>
		/// Drops every tile kept in memory.
		/// </summary>
		public void ClearTileCache()
		{
			lock (myTiles)
			{
				foreach (TileData tile in myTiles.Values)
					tile.Image.Dispose();
				myTiles.Clear();
			}
		}

		#endregion
	}
}
