using System;
using System.Drawing;

namespace DorsaVia
{
	/// <summary>
	/// Helpers shared by the programs built on this library.
	/// </summary>
	public static class Core
	{
		private static object myLock = new object();
		private static bool? myIsHighResolution = null;

		/// <summary>
		/// True on a high-resolution (VGA, 192 dpi) screen, false on a 96 dpi one or when the
		/// screen can't be asked. The screen is asked once.
		/// </summary>
		public static bool IsHighResolution
		{
			get
			{
				lock (myLock)
				{
					if (myIsHighResolution == null)
					{
						try
						{
							using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
							{
								myIsHighResolution = g.DpiX >= 192;
							}
						}
						catch (Exception)
						{
							myIsHighResolution = false;
						}
					}
					return myIsHighResolution.Value;
				}
			}
		}
	}
}
