using System;
using System.Text;

namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// Provides access to the online Virtual Earth road map.
	/// </summary>
	public class VirtualEarthMapSession : HttpMapSession
	{
		protected override Uri GetUriForKey(Key key)
		{
			return GetUri('r', key, "png");
		}

		/// <summary>
		/// The Virtual Earth address of a tile of the given kind (r road, a aerial, h hybrid). Of
		/// the four servers, the one named by the last digit of the quadkey is asked.
		/// </summary>
		protected static Uri GetUri(char kind, Key key, string extension)
		{
			string quadkey = GetQuadKey(key);
			char server = quadkey.Length > 0 ? quadkey[quadkey.Length - 1] : '0';
			return new Uri(String.Format("http://{0}{1}.ortho.tiles.virtualearth.net/tiles/{0}{2}.{3}?g=1", kind, server, quadkey, extension));
		}

		/// <summary>
		/// One digit per zoom level, from the whole world down to the tile: 0 north-west, 1
		/// north-east, 2 south-west, 3 south-east. Zoom 2, X 3, Y 1 gives "13".
		/// </summary>
		static string GetQuadKey(Key key)
		{
			StringBuilder quadkey = new StringBuilder(key.Zoom);
			for (int level = key.Zoom - 1; level >= 0; level--)
			{
				int digit = ((key.X >> level) & 1) + 2 * ((key.Y >> level) & 1);
				quadkey.Append((char)('0' + digit));
			}
			return quadkey.ToString();
		}
	}
}
