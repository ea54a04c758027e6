/*
 * Builds satellite tile URLs by encoding the tile key as a quadtree letter string.
 */
using System;
using System.Text;

namespace DorsaVia.OnlineMaps
{
	public class GoogleSatelliteSession : HttpMapSession
	{
		private static volatile int myCurrentTileServer = 0;

		protected override Uri GetUriForKey ( Key key )
		{
			StringBuilder tileCode = new StringBuilder ( key.Zoom );
			for (int i = 0; i < key.Zoom; i++) {
				// At each level, the low bits of X and Y pick q (both even), r (odd X), t (odd Y)
				// or s (both odd). Prepending puts the coarsest level first.
				char c = 'q';
				if (key.X % 2 == 1)
					c++;
				if (key.Y % 2 == 1) {
					c++;
					if (c == 'r') {
						c++;
						c++;
					}
				}
				key.X = key.X / 2;
				key.Y = key.Y / 2;
				tileCode.Insert ( 0, c.ToString () );
			}
			return new Uri ( String.Format ( "http://khm{0}.google.com/kh?n=404&v=&t=t{1}", (myCurrentTileServer % 4), tileCode.ToString () ) );
		}
	}
}
