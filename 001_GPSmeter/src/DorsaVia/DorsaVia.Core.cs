using System;
using System.Globalization;

namespace DorsaVia
{
	/// <summary>
	/// Helpers shared by the DorsaVia programs.
	/// </summary>
	public static class Core
	{
		/// <summary>
		/// The number as text with '.' as the decimal separator, whatever the culture, e.g.
		/// "12.5".
		/// </summary>
		public static string PrepareForSave(double val)
		{
			return val.ToString(CultureInfo.InvariantCulture);
		}
	}
}
