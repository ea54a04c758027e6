namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// Names one map tile: its column X and row Y at a zoom level, counted from the north-west
	/// corner of the world. A struct, so a session may change its own copy.
	/// </summary>
	public struct Key
	{
		int myX;
		int myY;
		int myZoom;

		/// <summary>
		/// Column of the tile, 0 at longitude -180.
		/// </summary>
		public int X
		{
			get { return myX; }
			set { myX = value; }
		}

		/// <summary>
		/// Row of the tile, 0 at the northern edge of the map.
		/// </summary>
		public int Y
		{
			get { return myY; }
			set { myY = value; }
		}

		/// <summary>
		/// Zoom level; the world is 2^Zoom tiles wide and high.
		/// </summary>
		public int Zoom
		{
			get { return myZoom; }
			set { myZoom = value; }
		}

		public Key(int x, int y, int zoom)
		{
			myX = x;
			myY = y;
			myZoom = zoom;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Key))
				return false;
			Key other = (Key)obj;
			return (myX == other.myX && myY == other.myY && myZoom == other.myZoom);
		}

		public override int GetHashCode()
		{
			return (myZoom << 26) ^ (myY << 13) ^ myX;
		}
	}
}
