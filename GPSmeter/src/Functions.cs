using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Microsoft.WindowsMobile.Status;

namespace GPSmeter
{
	/// <summary>
	/// Some function that are needed on diffrent places.
	/// </summary>
	public class Functions
	{
		/// <summary>
		/// The programs homepath
		/// </summary>
		public static string Homepath
		{
			get
			{
				// The directory of the running assembly's file. The data folders below are
				// subfolders of it.
				return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
			}
		}

		/// <summary>
		/// The path of the measurements.
		/// </summary>
		public static string MeasurementsPath
		{
			get
			{
				return Homepath + "\\_measurements";
			}
		}

		/// <summary>
		/// The path of the waypoints.
		/// </summary>
		public static string WaypointsPath
		{
			get
			{
				return Homepath + "\\_waypoints";
			}
		}

		/// <summary>
		/// The path of the overlays.
		/// </summary>
		public static string OverlaysPath
		{
			get
			{
				return Homepath + "\\_overlays";
			}
		}

		/// <summary>
		/// reads the ownerinformations as string
		/// </summary>
		/// <returns>An string with the ownerinformation</returns>
		public static string ReadOwnerinformation()
		{
			try
			{
				byte[] buffer;
				string retValue = "";
				// A missing key makes Key null. The resulting exception is caught and yields "".
				RegistryKey Key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("ControlPanel\\Owner");
				buffer = (byte[])Key.GetValue("Owner");
				if(buffer != null)
				{
					// A single zero byte is skipped, and two zeros in a row end the read. For
					// example, bytes 41 00 42 00 00 00 give "AB". At most 73 bytes (indices 0 to
					// 72) are read. A shorter buffer without a double zero throws and yields "".
					bool schleife = true;
					int buffersize = 0;
					bool nullfound = false;
					
					// read the buffer...
					while(schleife && buffersize <= 72)
					{
						if (buffer[buffersize] == 0 && nullfound != false)
							schleife = false;
						else if (buffer[buffersize] == 0)
							nullfound = true;
						else
						{
							nullfound = false;
							retValue += (char)buffer[buffersize];
						}
						buffersize++;
					}
					// ohne die vielen leerzeichen 
					return retValue.Trim();
				}
				else
					return "";
			}
			catch(Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Current local time as yyyyMMddHHmmss, each field zero-padded to two digits. For example,
		/// month 3, day 7, 09:05:03 gives "0307090503" after the year.
		/// </summary>
		public static string Timestamp
		{
			get
			{
				string val;
				
				val = "" + DateTime.Now.Year;
				if(DateTime.Now.Month < 10)
					val += "0" + DateTime.Now.Month;
				else
					val += DateTime.Now.Month;
				if(DateTime.Now.Day < 10)
					val += "0" + DateTime.Now.Day;
				else
					val += DateTime.Now.Day;
				if(DateTime.Now.Hour < 10)
					val += "0" + DateTime.Now.Hour;
				else
					val += DateTime.Now.Hour;
				if(DateTime.Now.Minute < 10)
					val += "0" + DateTime.Now.Minute;
				else
					val += DateTime.Now.Minute;
				if(DateTime.Now.Second < 10)
					val += "0" + DateTime.Now.Second;
				else
					val += DateTime.Now.Second;
				return val;
			}
		}

		/// <summary>
		/// The float point character of the current culture info.
		/// </summary>
		/// <returns>the float point character.</returns>
		public static string GetFloatPointCharacter()
		{
			return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		}

		/// <summary>
		/// Replaces all 'the other' floatpoint characters to the "real" one.
		/// </summary>
		/// <param name="val">the value.</param>
		/// <returns>the value with replaced floatpoint characters.</returns>
		public static string ReplaceFloatPointChar(string val)
		{
			System.Globalization.NumberFormatInfo nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
			// check for float point character
			string floatChar = nfi.NumberDecimalSeparator;
			val = val.Replace(",", floatChar);
			val = val.Replace(".", floatChar);
			return val;
		}

		/// <summary>
		/// Tryes to parse the string value to an double value.
		/// </summary>
		/// <remarks>
		/// This is an workaround, because we can't used the default double.TryParse 
		/// function (only on PocketPC?).
		/// </remarks>
		/// <param name="val">the double value as string</param>
		/// <returns>an double value</returns>
		/// <exception cref="FormatException">Is thrown when the double value is not in the 
		/// correct format for parsing.</exception>
		public static double parseDoubleValue(string val)
		{
			// because the meter values contains ','!
			val = val.Replace(",", GetFloatPointCharacter());
			// Both ',' and '.' become the culture separator, so "1.5" and "1,5" both parse as 1.5.
			// A value with a thousands separator, such as "1,234.5", ends up with two separators
			// and throws.
			val = val.Replace(".", GetFloatPointCharacter());

			try
			{
				return double.Parse(val);
			}
			catch(Exception)
			{
				// Every parse failure, overflow included, is reported as a plain FormatException.
				throw new FormatException();
			}
		}

		/// <summary>
		/// Parses the color to an representativ string.
		/// </summary>
		/// <param name="color">the color object to be parsed.</param>
		/// <returns>the color as database string.</returns>
		public static string PrepareForSave(System.Drawing.Color color)
		{
			// Stored as the signed ARGB integer, which PrepareColorFromLoad reverses. Opaque red
			// gives "-65536".
			return color.ToArgb().ToString();
		}

		/// <summary>
		/// Replace all unallowed characters.
		/// </summary>
		/// <param name="str">the string with unallowed characters</param>
		/// <returns>an string with allowed characters</returns>
		public static string PrepareForSave(string str)
		{
			// Escapes line breaks, quotes and semicolons so they cannot break the stored format.
			// PrepareStringFromLoad maps them back.
			str = str.Replace("\n", "<n>");
			str = str.Replace("\r", "<r>");
			str = str.Replace("'", "<highcomma>");
			str = str.Replace(";", "<simicolon>");
			return str;
		}

		/// <summary>
		/// Prepare the double-object and convert it into an database-function
		/// </summary>
		/// <param name="val">the double object</param>
		/// <returns>An string object with the database-key inside.</returns>
		public static string PrepareForSave(double val)
		{
			// Always stored with '.', whatever the culture. 12,5 under a comma culture gives
			// "12.5".
			return val.ToString().Replace(",", ".");
		}

		/// <summary>
		/// Prepare the bool-object and convert it into an database-function
		/// </summary>
		/// <param name="val">the bool object</param>
		/// <returns>An string object with the database-key inside.</returns>
		public static string PrepareForSave(bool val)
		{
			if(val)
				return "1";
			else
				return "0";
		}

		/// <summary>
		/// Parses the datetimeobject into a database alowed content.
		/// </summary>
		/// <param name="dt">the datetime object</param>
		/// <returns>the database parsed content.</returns>
		public static string PrepareForSave(DateTime dt)
		{
			// yyyyMMddHHmmss, the layout PrepareDateTimeFromLoad reads back by fixed offsets.
			string ret = "" + dt.Year;
			if(dt.Month < 10)
				ret += "0" + dt.Month;
			else
				ret += dt.Month;
			if(dt.Day < 10)
				ret += "0" + dt.Day;
			else
				ret += dt.Day;
			if(dt.Hour < 10)
				ret += "0" + dt.Hour;
			else
				ret += dt.Hour;
			if(dt.Minute < 10)
				ret += "0" + dt.Minute;
			else
				ret += dt.Minute;
			if(dt.Second < 10)
				ret += "0" + dt.Second;
			else
				ret += dt.Second;
			return ret;
		}

		/// <summary>
		/// Prepare a timestampobject for save in database.
		/// </summary>
		/// <param name="dt">the timespanobject contening an timestamp</param>
		/// <returns>a database save allowed string.</returns>
		public static string PrepareForSave(System.TimeSpan dt)
		{
			// Stored as ticks. One second gives "10000000".
			return dt.Ticks.ToString();
		}

		/// <summary>
		/// Prepare the long-object and convert it into an database-function
		/// </summary>
		/// <param name="val">the long object</param>
		/// <returns>An string object with the database-key inside.</returns>
		public static string PrepareForSave(long val)
		{
			return val.ToString().Replace(",", ".");
		}

		#region Load Content

		/// <summary>
		/// Parses an doublevalue from load.
		/// </summary>
		/// <param name="str">the string to be parsed to an double value.</param>
		public static double PrepareDoubleFromLoad(string str)
		{
			try
			{
				// because mobile notebook's have an , or . as floatpoint character...
				str = str.Replace(",", ".");
				str = str.Replace(".", GetFloatPointCharacter());
				return double.Parse(str);
			}
			catch(Exception)
			{
				throw new FormatException();
			}
		}

		/// <summary>
		/// Parses the string to an boolvalue.
		/// </summary>
		public static bool PrepareBoolFromLoad(string str)
		{
			// Only "1" is true. Anything else, including "true", is false.
			if (str.Trim().CompareTo("1") == 0)
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Parses the string to an integer value
		/// </summary>
		public static int PrepareIntegerFromLoad(string str)
		{
			try
			{
				return int.Parse(str.Trim());
			}
			catch(Exception)
			{
				throw new FormatException();
			}
		}

		/// <summary>
		/// Parses the string to an datetimeobject
		/// </summary>
		public static DateTime PrepareDateTimeFromLoad(string str)
		{
			// Unlike the other loaders, bad or short input does not throw and returns the current
			// time instead.
			DateTime ret = DateTime.Now;
			try
			{
				// 0123 45 67 89 01 23 45
				// yyyyMMddHHmmss
				int year = int.Parse(str.Substring(0, 4));
				int month = int.Parse(str.Substring(4, 2));
				int day = int.Parse(str.Substring(6, 2));
				int hour = int.Parse(str.Substring(8, 2));
				int minute = int.Parse(str.Substring(10, 2));
				int second = int.Parse(str.Substring(12, 2));
				return new DateTime(year, month, day, hour, minute, second);
			}
			catch(Exception)
			{
			}
			return ret;
		}
        
		/// <summary>
		/// Parses the string to an timespan value
		/// </summary>
		public static TimeSpan PrepareTimeSpanFromLoad(string str)
		{
			try
			{
				// Unparsable input gives a zero TimeSpan.
				return new TimeSpan(long.Parse(str));
			}
			catch(Exception)
			{
			}
			return (new TimeSpan());
		}

		/// <summary>
		/// Parses the string to an normal use allowed string.
		/// </summary>
		public static string PrepareStringFromLoad(string str)
		{
			// Surrounding single quotes are stripped, since quotes inside the text were saved as
			// "<highcomma>".
			str = str.Trim(new char[]{'\''});
			str = str.Replace("<n>", "\n");
			str = str.Replace("<r>", "\r");
			str = str.Replace("<highcomma>", "'");
			str = str.Replace("<simicolon>", ";");
			return str;
		}

		/// <summary>
		/// Parses the string to an longvalue
		/// </summary>
		public static long PrepareLongFromLoad(string str)
		{
			try
			{
				return long.Parse(str.Trim());
			}
			catch(Exception)
			{
				throw new FormatException();
			}
		}

		/// <summary>
		/// Parses the string to an colorvalue
		/// </summary>
		public static System.Drawing.Color PrepareColorFromLoad(string str)
		{
			try
			{
				return System.Drawing.Color.FromArgb(int.Parse(str.Trim()));
			}
			catch(Exception)
			{
				throw new FormatException();
			}
		}
		#endregion
	}
}
