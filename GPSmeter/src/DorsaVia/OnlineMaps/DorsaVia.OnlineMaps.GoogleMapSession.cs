/*
 * RECT stores a rectangle as four ints in declared order and converts implicitly from
 * System.Drawing.Rectangle. GoogleMapSession turns each tile key into a request URL for one of
 * four numbered hosts.
 */
using System;
using System.Runtime.InteropServices;

namespace DorsaVia.OnlineMaps
{
	[StructLayout(LayoutKind.Sequential)]
	struct RECT 
	{
		public int Left, Top, Right, Bottom;

		public int Width 
		{
			get { return Right - Left; }
			set { Right = Left + value; }
		}

		public int Height 
		{
			get { return Bottom - Top; }
			set { Bottom = Top + value; }
		}

		public RECT(System.Drawing.Rectangle rect) 
		{
			Left = rect.Left;
			Top = rect.Top;
			Right = rect.Right;
			Bottom = rect.Bottom;
		}

		/// <summary>
		/// Takes a size, not edges: (10, 20, 30, 40) gives Right 40 and Bottom 60.
		/// </summary>
		public RECT(int left, int top, int width, int height)
		{
			Left = left;
			Top = top;
			Right = left + width;
			Bottom = top + height;
		}

		public static implicit operator RECT(System.Drawing.Rectangle rect)
		{
			return new RECT(rect);
		}
	}

	/// <summary>
	/// Provides access to online google maps.
	/// </summary>
	public class GoogleMapSession : HttpMapSession
	{
		private static volatile int myCurrentTileServer = 0;

		protected override Uri GetUriForKey(Key key)
		{
			// The static counter advances on every call, so successive tiles cycle through hosts
			// 0, 1, 2, 3, 0.
			return new Uri(String.Format("http://mt{0}.google.com/mt?v=&hl=en&x={1}&s=&y={2}&z={3}", myCurrentTileServer++ % 4, key.X, key.Y, key.Zoom));
		}
	}
}
