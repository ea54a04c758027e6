// Stands in for the GeoFramework GPS library (not available here): latitudes, longitudes,
// azimuths, elevations and radians, as GPSmeter's callers use them.
using System;
using System.Globalization;

namespace GeoFramework
{
	/// <summary>
	/// Reads and writes angles as degree texts.
	/// </summary>
	internal static class Angle
	{
		private static readonly char[] marks = { '°', 'º', '\'', '"', ' ' };

		/// <summary>
		/// Reads decimal degrees, degrees and minutes, or degrees, minutes and seconds, with a
		/// sign or a hemisphere letter before or after, numbers in the current culture:
		/// "-8.5°", "47°30.25'N", "47°30'00.00''N", "N 47 30 15.5", "52°30'12.30"N".
		/// </summary>
		/// <exception cref="FormatException">The text is no such angle.</exception>
		internal static double Parse(string text, char positive, char negative)
		{
			string s = text.Trim().ToUpperInvariant();
			double sign = 1;
			if (s.Length > 0 && (s[0] == positive || s[0] == negative))
			{
				sign = s[0] == negative ? -1 : 1;
				s = s.Substring(1);
			}
			else if (s.Length > 0 && (s[s.Length - 1] == positive || s[s.Length - 1] == negative))
			{
				sign = s[s.Length - 1] == negative ? -1 : 1;
				s = s.Substring(0, s.Length - 1);
			}
			s = s.Trim();
			if (s.StartsWith("-", StringComparison.Ordinal))
			{
				sign = -sign;
				s = s.Substring(1);
			}
			string[] parts = s.Split(marks, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts.Length > 3)
				throw new FormatException("Not an angle: " + text);
			double degrees = 0;
			for (int i = 0; i < parts.Length; i++)
			{
				double part = double.Parse(parts[i], NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture);
				degrees += part / System.Math.Pow(60, i);
			}
			return sign * degrees;
		}

		/// <summary>
		/// Writes degrees, minutes and seconds to two decimals with the hemisphere letter, e.g.
		/// "52°30'12.30"N".
		/// </summary>
		internal static string Format(double degrees, char positive, char negative)
		{
			if (double.IsNaN(degrees))
				return "NaN";
			long hundredths = (long)System.Math.Round(System.Math.Abs(degrees) * 360000);
			double seconds = (hundredths % 6000) / 100.0;
			return string.Format(CultureInfo.CurrentCulture, "{0}°{1:00}'{2:00.00}\"{3}",
				hundredths / 360000, (hundredths / 6000) % 60, seconds, degrees < 0 ? negative : positive);
		}

		/// <summary>The angle brought into 0 (included) to 360 (excluded) degrees.</summary>
		internal static double Normalize(double degrees)
		{
			double d = degrees % 360;
			return d < 0 ? d + 360 : d;
		}
	}

	/// <summary>
	/// An angle north (positive) or south (negative) of the equator.
	/// </summary>
	public struct Latitude
	{
		private readonly double decimalDegrees;

		/// <summary>The equator.</summary>
		public static readonly Latitude Empty = new Latitude(0);

		/// <summary>Creates a latitude from decimal degrees.</summary>
		public Latitude(double decimalDegrees)
		{
			this.decimalDegrees = decimalDegrees;
		}

		/// <summary>The angle in decimal degrees; NaN when unknown.</summary>
		public double DecimalDegrees { get { return decimalDegrees; } }

		/// <summary>Creates a latitude from radians.</summary>
		public static Latitude FromRadians(double radians)
		{
			return new Latitude(radians * 180 / System.Math.PI);
		}

		/// <summary>The angle in radians.</summary>
		public Radian ToRadians()
		{
			return new Radian(decimalDegrees * System.Math.PI / 180);
		}

		/// <summary>Reads a latitude text (see <see cref="ToString"/>), with N or S.</summary>
		/// <exception cref="FormatException">The text is no latitude.</exception>
		public static Latitude Parse(string value)
		{
			return new Latitude(Angle.Parse(value, 'N', 'S'));
		}

		/// <summary>Degrees, minutes, seconds and hemisphere, e.g. "52°30'12.30"N".</summary>
		public override string ToString()
		{
			return Angle.Format(decimalDegrees, 'N', 'S');
		}
	}

	/// <summary>
	/// An angle east (positive) or west (negative) of the prime meridian.
	/// </summary>
	public struct Longitude
	{
		private readonly double decimalDegrees;

		/// <summary>The prime meridian.</summary>
		public static readonly Longitude Empty = new Longitude(0);

		/// <summary>Creates a longitude from decimal degrees.</summary>
		public Longitude(double decimalDegrees)
		{
			this.decimalDegrees = decimalDegrees;
		}

		/// <summary>The angle in decimal degrees; NaN when unknown.</summary>
		public double DecimalDegrees { get { return decimalDegrees; } }

		/// <summary>Reads a longitude text (see <see cref="ToString"/>), with E or W.</summary>
		/// <exception cref="FormatException">The text is no longitude.</exception>
		public static Longitude Parse(string value)
		{
			return new Longitude(Angle.Parse(value, 'E', 'W'));
		}

		/// <summary>Degrees, minutes, seconds and hemisphere, e.g. "13°24'00.00"E".</summary>
		public override string ToString()
		{
			return Angle.Format(decimalDegrees, 'E', 'W');
		}
	}

	/// <summary>
	/// A direction clockwise from north, 0 (included) to 360 (excluded) degrees.
	/// </summary>
	public struct Azimuth
	{
		private static readonly string[] points =
			{ "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };
		private readonly double decimalDegrees;

		internal Azimuth(double decimalDegrees)
		{
			this.decimalDegrees = Angle.Normalize(decimalDegrees);
		}

		/// <summary>The direction in decimal degrees.</summary>
		public double DecimalDegrees { get { return decimalDegrees; } }

		/// <summary>The degrees to one decimal, e.g. "123.4°".</summary>
		public override string ToString()
		{
			return decimalDegrees.ToString("0.#", CultureInfo.CurrentCulture) + "°";
		}

		/// <summary>
		/// With format "c", the nearest of the sixteen compass points, e.g. "NNE"; otherwise as
		/// <see cref="ToString()"/>.
		/// </summary>
		public string ToString(string format)
		{
			if (format == "c")
				return points[(int)System.Math.Round(decimalDegrees / 22.5) % 16];
			return ToString();
		}
	}

	/// <summary>
	/// An angle above the horizon.
	/// </summary>
	public struct Elevation
	{
		private readonly double decimalDegrees;

		internal Elevation(double decimalDegrees)
		{
			this.decimalDegrees = decimalDegrees;
		}

		/// <summary>The angle in decimal degrees.</summary>
		public double DecimalDegrees { get { return decimalDegrees; } }
	}

	/// <summary>
	/// An angle in radians.
	/// </summary>
	public struct Radian
	{
		private readonly double value;

		internal Radian(double value)
		{
			this.value = value;
		}

		/// <summary>The angle in radians.</summary>
		public double Value { get { return value; } }
	}
}
