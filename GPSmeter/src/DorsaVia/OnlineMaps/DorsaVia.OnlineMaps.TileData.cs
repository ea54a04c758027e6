using System;
using System.Drawing;

namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// A tile kept in memory: its image and when it was last used.
	/// </summary>
	public class TileData
	{
		Image myImage;
		int myLastUsed;

		public TileData(Image image)
		{
			myImage = image;
			myLastUsed = Environment.TickCount;
		}

		/// <summary>
		/// The tile's image, 256 × 256 pixels.
		/// </summary>
		public Image Image
		{
			get { return myImage; }
		}

		/// <summary>
		/// Environment.TickCount of the last time the tile was handed out.
		/// </summary>
		public int LastUsed
		{
			get { return myLastUsed; }
			set { myLastUsed = value; }
		}
	}
}
