using System;
using System.Drawing;
using System.Globalization;

namespace DorsaVia
{
	/// <summary>
	/// One setting of a <see cref="ConfigManager"/>: a key and its value, kept as culture-invariant
	/// text so that it can be read back as any of the supported types. Booleans are kept as "1"/"0",
	/// colors as the signed ARGB integer, dates as yyyyMMddHHmmss and numbers with a '.' separator.
	/// A value that does not read as the requested type gives that type's empty value (0, false,
	/// Color.Empty, DateTime.MinValue). Items never change once made.
	/// </summary>
	public class ConfigItem
	{
		private const string DateTimeFormat = "yyyyMMddHHmmss";

		private string myKey;
		private string myValue;

		#region Constructors

		/// <summary>
		/// Makes a text setting; a null value is kept as "".
		/// </summary>
		public ConfigItem(string key, string value)
		{
			myKey = key;
			myValue = value == null ? "" : value;
		}

		/// <summary>
		/// Makes a whole-number setting.
		/// </summary>
		public ConfigItem(string key, int value)
			: this(key, value.ToString(CultureInfo.InvariantCulture))
		{
		}

		/// <summary>
		/// Makes a yes/no setting, kept as "1" or "0".
		/// </summary>
		public ConfigItem(string key, bool value)
			: this(key, value ? "1" : "0")
		{
		}

		/// <summary>
		/// Makes a decimal setting, kept with '.' and every digit needed to read it back exactly.
		/// </summary>
		public ConfigItem(string key, double value)
			: this(key, value.ToString("R", CultureInfo.InvariantCulture))
		{
		}

		/// <summary>
		/// Makes a color setting, kept as the signed ARGB integer.
		/// </summary>
		public ConfigItem(string key, Color value)
			: this(key, value.ToArgb().ToString(CultureInfo.InvariantCulture))
		{
		}

		/// <summary>
		/// Makes a date setting, kept as yyyyMMddHHmmss (whole seconds).
		/// </summary>
		public ConfigItem(string key, DateTime value)
			: this(key, value.ToString(DateTimeFormat, CultureInfo.InvariantCulture))
		{
		}

		#endregion

		#region Values

		/// <summary>
		/// The setting's name.
		/// </summary>
		public string Key
		{
			get { return myKey; }
		}

		/// <summary>
		/// The value as it is stored; never null.
		/// </summary>
		public string ValueAsString
		{
			get { return myValue; }
		}

		/// <summary>
		/// The value as a whole number; a decimal value is rounded.
		/// </summary>
		public int ValueAsInteger
		{
			get
			{
				int i;
				if (int.TryParse(myValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
					return i;
				double d;
				if (double.TryParse(myValue, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
					&& d >= int.MinValue && d <= int.MaxValue)
					return (int)System.Math.Round(d);
				return 0;
			}
		}

		/// <summary>
		/// The value as a decimal number.
		/// </summary>
		public double ValueAsDouble
		{
			get
			{
				double d;
				if (double.TryParse(myValue, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return d;
				return 0;
			}
		}

		/// <summary>
		/// True for "1", any other non-zero number and "true" (in any case).
		/// </summary>
		public bool ValueAsBoolean
		{
			get
			{
				double d;
				if (double.TryParse(myValue, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return d != 0;
				return string.Equals(myValue.Trim(), "true", StringComparison.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// The value as a color made from the stored ARGB integer.
		/// </summary>
		public Color ValueAsColor
		{
			get
			{
				int argb;
				if (int.TryParse(myValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out argb))
					return Color.FromArgb(argb);
				return Color.Empty;
			}
		}

		/// <summary>
		/// The value as a date and time read from yyyyMMddHHmmss.
		/// </summary>
		public DateTime ValueAsDateTime
		{
			get
			{
				DateTime dt;
				if (DateTime.TryParseExact(myValue, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
					return dt;
				return DateTime.MinValue;
			}
		}

		#endregion
	}
}
