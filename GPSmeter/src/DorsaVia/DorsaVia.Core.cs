using System;
using System.Drawing;
using System.Globalization;

namespace DorsaVia
{
	/// <summary>
	/// Helpers shared by the DorsaVia programs.
	/// </summary>
	public static class Core
	{
		private static object myLock = new object();
		private static bool? myIsHighResolution = null;

		/// <summary>
		/// The number as text with '.' as the decimal separator, whatever the culture, e.g.
		/// "12.5".
		/// </summary>
		public static string PrepareForSave(double val)
		{
			return val.ToString(CultureInfo.InvariantCulture);
		}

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
