// Stands in for the GeoFramework GPS library (not available here): NMEA 0183 sentences and the
// interpreter that reads GGA, RMC, GSA, GSV, VTG and GLL sentences, as GPSmeter's callers use it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GeoFramework.Gps.Nmea
{
	/// <summary>Handles an event about a received sentence.</summary>
	public delegate void NmeaSentenceEventHandler(object sender, NmeaSentenceEventArgs e);

	/// <summary>A sentence has been received.</summary>
	public class NmeaSentenceEventArgs : EventArgs
	{
	}

	/// <summary>
	/// One line of NMEA 0183 text, e.g. "$GPGGA,...*47". Making one never throws; a line that is
	/// no sentence or whose checksum does not match is not valid.
	/// </summary>
	public class NmeaSentence
	{
		private readonly string sentence;
		private readonly string[] words;
		private readonly bool isValid;

		/// <summary>Reads a line of text.</summary>
		public NmeaSentence(string sentence)
		{
			this.sentence = sentence == null ? "" : sentence.Trim();
			int star = this.sentence.LastIndexOf('*');
			if (!this.sentence.StartsWith("$", StringComparison.Ordinal) || star < 0 || star + 3 != this.sentence.Length)
				return;
			string body = this.sentence.Substring(1, star - 1);
			int checksum = 0;
			foreach (char c in body)
				checksum ^= c;
			int given;
			if (!int.TryParse(this.sentence.Substring(star + 1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out given))
				return;
			words = body.Split(',');
			isValid = given == checksum && words[0].Length >= 5;
		}

		/// <summary>The line as received.</summary>
		internal string Sentence { get { return sentence; } }

		/// <summary>True when the line is a sentence with a matching checksum.</summary>
		internal bool IsValid { get { return isValid; } }

		/// <summary>The sentence type without the talker, e.g. "GGA"; "" when not valid.</summary>
		internal string Type { get { return isValid ? words[0].Substring(words[0].Length - 3) : ""; } }

		/// <summary>The talker, e.g. "GP"; "" when not valid.</summary>
		internal string Talker { get { return isValid ? words[0].Substring(0, words[0].Length - 3) : ""; } }

		/// <summary>The comma-separated fields; the first is the address, e.g. "GPGGA".</summary>
		internal string[] Words { get { return words; } }
	}

	/// <summary>
	/// Reads NMEA sentences and keeps what they tell: fix, precision, position, altitude, speed,
	/// bearing, satellites and time. Sentences may come from <see cref="Interpreter.BaseStream"/>
	/// or be handed to <see cref="ParseSentence"/>, from any thread.
	/// </summary>
	public class NmeaInterpreter : Interpreter
	{
		/// <summary>Typical range error of one satellite in meters; times HDOP it estimates the
		/// horizontal error.</summary>
		private const double RangeError = 6;
		/// <summary>Positions in <see cref="PositionAveraged"/>.</summary>
		private const int AveragedPositions = 3;

		private readonly object sync = new object();
		private Position position;
		private Position positionAveraged;
		private readonly List<Position> recentPositions = new List<Position>();
		private Distance altitude;
		private Speed speed;
		private Azimuth bearing;
		private FixMethod fixMethod;
		private FixMode fixMode;
		private FixQuality fixQuality;
		private bool gsaSeen;
		private DilutionOfPrecision hdop;
		private DilutionOfPrecision vdop;
		private DilutionOfPrecision maxHdop = DilutionOfPrecision.Maximum;
		private DilutionOfPrecision maxVdop = DilutionOfPrecision.Maximum;
		private SatelliteCollection satellites;
		private readonly Dictionary<string, List<Satellite>> satellitesArriving = new Dictionary<string, List<Satellite>>();
		private readonly Dictionary<string, List<Satellite>> satellitesInView = new Dictionary<string, List<Satellite>>();
		private readonly List<int> fixedPrns = new List<int>();
		private DateTime utcDateTime;
		private DateTime utcDate;
		private StreamWriter recorder;

		/// <summary>Raised for every altitude accepted.</summary>
		public event DistanceEventHandler AltitudeReceived;
		/// <summary>Raised for every course over ground received.</summary>
		public event AzimuthEventHandler BearingReceived;
		/// <summary>Raised for every position accepted.</summary>
		public event PositionEventHandler PositionReceived;
		/// <summary>Raised for every ground speed received.</summary>
		public event SpeedEventHandler SpeedReceived;
		/// <summary>Raised when a fix is had again.</summary>
		public event EventHandler FixObtained;
		/// <summary>Raised when the fix is lost.</summary>
		public event EventHandler FixLost;
		/// <summary>Raised for every valid sentence.</summary>
		public event NmeaSentenceEventHandler SentenceReceived;

		/// <summary>Creates an interpreter that knows nothing yet.</summary>
		public NmeaInterpreter()
		{
			Reset();
		}

		#region State

		/// <summary>The last position accepted; latitude and longitude are NaN before the first.</summary>
		public Position Position { get { return position; } }

		/// <summary>The mean of the last few positions accepted; NaN before the first.</summary>
		public Position PositionAveraged { get { return positionAveraged; } }

		/// <summary>The last altitude above mean sea level accepted.</summary>
		public Distance Altitude { get { return altitude; } }

		/// <summary>The last ground speed.</summary>
		public Speed Speed { get { return speed; } }

		/// <summary>The last course over ground.</summary>
		public Azimuth Bearing { get { return bearing; } }

		/// <summary>Whether a fix is had, and in how many dimensions.</summary>
		public FixMethod FixMethod { get { return fixMethod; } }

		/// <summary>Whether the receiver chooses the fix's dimensions itself.</summary>
		public FixMode FixMode { get { return fixMode; } }

		/// <summary>The kind of fix.</summary>
		public FixQuality FixQuality { get { return fixQuality; } }

		/// <summary>The horizontal dilution of precision; NaN before the first.</summary>
		public DilutionOfPrecision HorizontalDilutionOfPrecision { get { return hdop; } }

		/// <summary>The vertical dilution of precision; NaN before the first.</summary>
		public DilutionOfPrecision VerticalDilutionOfPrecision { get { return vdop; } }

		/// <summary>The mean of the horizontal and vertical dilutions, to one decimal.</summary>
		public DilutionOfPrecision MeanDilutionOfPrecision
		{
			get { return new DilutionOfPrecision(System.Math.Round((hdop.Value + vdop.Value) / 2, 1)); }
		}

		/// <summary>
		/// Positions received while the horizontal dilution is above this are ignored.
		/// </summary>
		public DilutionOfPrecision MaximumHorizontalDilutionOfPrecision
		{
			get { return maxHdop; }
			set { maxHdop = value; }
		}

		/// <summary>
		/// Altitudes received while the vertical dilution is above this are ignored.
		/// </summary>
		public DilutionOfPrecision MaximumVerticalDilutionOfPrecision
		{
			get { return maxVdop; }
			set { maxVdop = value; }
		}

		/// <summary>The likely horizontal error of the position.</summary>
		public Distance HorizontalPositionError
		{
			get { return Distance.FromMeters(hdop.Value * RangeError); }
		}

		/// <summary>The satellites in view; empty before the first GSV sentences.</summary>
		public SatelliteCollection Satellites { get { return satellites; } }

		/// <summary>The satellites' time, in UTC.</summary>
		public DateTime UtcDateTime { get { return utcDateTime; } }

		/// <summary>The satellites' time, in local time.</summary>
		public DateTime DateTime { get { return utcDateTime.ToLocalTime(); } }

		/// <summary>
		/// Forgets everything received: no position, fix, precision, satellites or time. The
		/// maximum dilutions stay.
		/// </summary>
		public void Reset()
		{
			lock (sync)
			{
				position = new Position(new Latitude(double.NaN), new Longitude(double.NaN));
				positionAveraged = position;
				recentPositions.Clear();
				altitude = Distance.Empty;
				speed = Speed.AtRest;
				bearing = new Azimuth(0);
				fixMethod = FixMethod.NoFix;
				fixMode = FixMode.Unknown;
				fixQuality = FixQuality.Unknown;
				gsaSeen = false;
				hdop = DilutionOfPrecision.Invalid;
				vdop = DilutionOfPrecision.Invalid;
				satellites = new SatelliteCollection(new Satellite[0]);
				satellitesArriving.Clear();
				satellitesInView.Clear();
				fixedPrns.Clear();
				utcDateTime = new DateTime(0, DateTimeKind.Utc);
				utcDate = utcDateTime;
			}
		}

		#endregion

		#region Recording

		/// <summary>
		/// From now on writes every line received to <paramref name="stream"/>, one a line, as
		/// a log that can be replayed.
		/// </summary>
		public void StartRecording(Stream stream)
		{
			lock (sync)
			{
				StopRecording();
				recorder = new StreamWriter(stream, Encoding.ASCII);
				recorder.NewLine = "\r\n";
				recorder.AutoFlush = true;
			}
		}

		/// <summary>Stops recording and closes the stream; does nothing when not recording.</summary>
		public void StopRecording()
		{
			lock (sync)
			{
				if (recorder != null)
					recorder.Close();
				recorder = null;
			}
		}

		#endregion

		#region Parsing

		protected override void OnLineRead(string line)
		{
			ParseSentence(new NmeaSentence(line), false);
		}

		/// <summary>
		/// Takes in one sentence. Sentences that are not valid or of an unknown type are ignored.
		/// </summary>
		/// <param name="sentence">The sentence.</param>
		/// <param name="unused">Not used.</param>
		public void ParseSentence(NmeaSentence sentence, bool unused)
		{
			lock (sync)
			{
				if (recorder != null && sentence.Sentence.Length > 0)
					recorder.WriteLine(sentence.Sentence);
				if (!sentence.IsValid)
					return;
				if (SentenceReceived != null)
					SentenceReceived(this, new NmeaSentenceEventArgs());
				string[] w = sentence.Words;
				switch (sentence.Type)
				{
					case "GGA":
						if (w.Length >= 10)
							ParseGga(w);
						break;
					case "RMC":
						if (w.Length >= 10)
							ParseRmc(w);
						break;
					case "GSA":
						if (w.Length >= 18)
							ParseGsa(w);
						break;
					case "GSV":
						if (w.Length >= 4)
							ParseGsv(sentence.Talker, w);
						break;
					case "VTG":
						if (w.Length >= 9)
							ParseVtg(w);
						break;
					case "GLL":
						if (w.Length >= 7)
							ParseGll(w);
						break;
				}
			}
		}

		/// <summary>Time, position, fix quality, HDOP and altitude.</summary>
		private void ParseGga(string[] w)
		{
			SetTime(w[1], "");
			int quality;
			if (!int.TryParse(w[6], NumberStyles.None, CultureInfo.InvariantCulture, out quality))
				return;
			fixQuality = (FixQuality)System.Math.Min(quality + 1, (int)FixQuality.Simulated);
			double h = Number(w[8]);
			if (!double.IsNaN(h))
				hdop = new DilutionOfPrecision(h);
			double alt = Number(w[9]);
			if (quality > 0)
			{
				SetPosition(w[2], w[3], w[4], w[5]);
				SetAltitude(alt);
			}
			if (!gsaSeen)
				SetFixMethod(quality == 0 ? FixMethod.NoFix : double.IsNaN(alt) ? FixMethod.Fix2D : FixMethod.Fix3D);
		}

		/// <summary>Time and date, status, position, speed in knots and course.</summary>
		private void ParseRmc(string[] w)
		{
			SetTime(w[1], w[9]);
			bool valid = w[2] == "A";
			if (valid)
			{
				SetPosition(w[3], w[4], w[5], w[6]);
				SetSpeed(Number(w[7]), SpeedUnit.Knots);
				SetBearing(Number(w[8]));
			}
			if (!gsaSeen && (!valid || fixMethod == FixMethod.NoFix))
				SetFixMethod(valid ? FixMethod.Fix2D : FixMethod.NoFix);
		}

		/// <summary>Fix mode and type, satellites used, PDOP, HDOP and VDOP.</summary>
		private void ParseGsa(string[] w)
		{
			int type;
			if (!int.TryParse(w[2], NumberStyles.None, CultureInfo.InvariantCulture, out type))
				return;
			gsaSeen = true;
			fixMode = w[1] == "A" ? FixMode.Automatic : w[1] == "M" ? FixMode.Manual : FixMode.Unknown;
			fixedPrns.Clear();
			for (int i = 3; i <= 14; i++)
			{
				int prn;
				if (int.TryParse(w[i], NumberStyles.None, CultureInfo.InvariantCulture, out prn))
					fixedPrns.Add(prn);
			}
			double h = Number(w[16]), v = Number(w[17]);
			if (!double.IsNaN(h))
				hdop = new DilutionOfPrecision(h);
			if (!double.IsNaN(v))
				vdop = new DilutionOfPrecision(v);
			PublishSatellites();
			SetFixMethod(type == 3 ? FixMethod.Fix3D : type == 2 ? FixMethod.Fix2D : FixMethod.NoFix);
		}

		/// <summary>
		/// One of the messages listing a talker's satellites in view (number, elevation,
		/// azimuth, SNR); the list is taken once its last message has come.
		/// </summary>
		private void ParseGsv(string talker, string[] w)
		{
			int total, number;
			if (!int.TryParse(w[1], NumberStyles.None, CultureInfo.InvariantCulture, out total)
				|| !int.TryParse(w[2], NumberStyles.None, CultureInfo.InvariantCulture, out number))
				return;
			if (number == 1)
				satellitesArriving[talker] = new List<Satellite>();
			List<Satellite> arriving;
			if (!satellitesArriving.TryGetValue(talker, out arriving))
				return;
			for (int i = 4; i + 3 < w.Length; i += 4)
			{
				int prn;
				if (!int.TryParse(w[i], NumberStyles.None, CultureInfo.InvariantCulture, out prn))
					continue;
				double snr = Number(w[i + 3]);
				arriving.Add(new Satellite(prn, new Elevation(Number(w[i + 1])), new Azimuth(Number(w[i + 2])),
					new SignalToNoiseRatio(double.IsNaN(snr) ? 0 : (int)snr), false));
			}
			if (number == total)
			{
				satellitesInView[talker] = arriving;
				satellitesArriving.Remove(talker);
				PublishSatellites();
			}
		}

		/// <summary>Course and speed; the mode field, where present, must not be N.</summary>
		private void ParseVtg(string[] w)
		{
			if (w.Length > 9 && w[9] == "N")
				return;
			double kmh = Number(w[7]);
			if (!double.IsNaN(kmh))
				SetSpeed(kmh, SpeedUnit.KilometersPerHour);
			else
				SetSpeed(Number(w[5]), SpeedUnit.Knots);
			SetBearing(Number(w[1]));
		}

		/// <summary>Position, time and status.</summary>
		private void ParseGll(string[] w)
		{
			SetTime(w[5], "");
			if (w[6] == "A")
				SetPosition(w[1], w[2], w[3], w[4]);
		}

		#endregion

		#region Updating

		private void SetTime(string time, string date)
		{
			if (date.Length == 6)
			{
				int day, month, year;
				if (int.TryParse(date.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out day)
					&& int.TryParse(date.Substring(2, 2), NumberStyles.None, CultureInfo.InvariantCulture, out month)
					&& int.TryParse(date.Substring(4, 2), NumberStyles.None, CultureInfo.InvariantCulture, out year)
					&& month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(2000 + year, month))
					utcDate = new DateTime(year < 80 ? 2000 + year : 1900 + year, month, day, 0, 0, 0, DateTimeKind.Utc);
			}
			int hours, minutes;
			double seconds;
			if (time.Length < 6
				|| !int.TryParse(time.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out hours)
				|| !int.TryParse(time.Substring(2, 2), NumberStyles.None, CultureInfo.InvariantCulture, out minutes)
				|| !double.TryParse(time.Substring(4), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out seconds)
				|| hours > 23 || minutes > 59 || seconds >= 61)
				return;
			DateTime day0 = utcDate.Ticks > 0 ? utcDate : DateTime.SpecifyKind(DateTime.UtcNow.Date, DateTimeKind.Utc);
			utcDateTime = day0.AddHours(hours).AddMinutes(minutes).AddSeconds(seconds);
		}

		/// <summary>
		/// Takes a position from "ddmm.mmmm" texts with hemisphere letters, unless the
		/// horizontal dilution is above its maximum.
		/// </summary>
		private void SetPosition(string lat, string ns, string lon, string ew)
		{
			double latitude = Coordinate(lat, ns, "S"), longitude = Coordinate(lon, ew, "W");
			if (double.IsNaN(latitude) || double.IsNaN(longitude) || hdop > maxHdop)
				return;
			position = new Position(new Latitude(latitude), new Longitude(longitude));
			recentPositions.Add(position);
			if (recentPositions.Count > AveragedPositions)
				recentPositions.RemoveAt(0);
			double sumLat = 0, sumLon = 0;
			foreach (Position p in recentPositions)
			{
				sumLat += p.Latitude.DecimalDegrees;
				sumLon += p.Longitude.DecimalDegrees;
			}
			positionAveraged = new Position(new Latitude(sumLat / recentPositions.Count), new Longitude(sumLon / recentPositions.Count));
			if (PositionReceived != null)
				PositionReceived(this, new PositionEventArgs());
		}

		/// <summary>Takes an altitude in meters, unless the vertical dilution is above its maximum.</summary>
		private void SetAltitude(double meters)
		{
			if (double.IsNaN(meters) || vdop > maxVdop)
				return;
			altitude = Distance.FromMeters(meters);
			if (AltitudeReceived != null)
				AltitudeReceived(this, new DistanceEventArgs(altitude));
		}

		private void SetSpeed(double value, SpeedUnit unit)
		{
			if (double.IsNaN(value))
				return;
			speed = new Speed(value, unit);
			if (SpeedReceived != null)
				SpeedReceived(this, new SpeedEventArgs(speed));
		}

		private void SetBearing(double degrees)
		{
			if (double.IsNaN(degrees))
				return;
			bearing = new Azimuth(degrees);
			if (BearingReceived != null)
				BearingReceived(this, new AzimuthEventArgs(bearing));
		}

		/// <summary>Sets the fix and raises FixObtained or FixLost when it comes or goes.</summary>
		private void SetFixMethod(FixMethod value)
		{
			FixMethod before = fixMethod;
			fixMethod = value;
			if (before == FixMethod.NoFix && value != FixMethod.NoFix && FixObtained != null)
				FixObtained(this, EventArgs.Empty);
			if (before != FixMethod.NoFix && value == FixMethod.NoFix && FixLost != null)
				FixLost(this, EventArgs.Empty);
		}

		/// <summary>Publishes a new collection of every talker's satellites, marking those used.</summary>
		private void PublishSatellites()
		{
			List<Satellite> all = new List<Satellite>();
			foreach (List<Satellite> list in satellitesInView.Values)
				foreach (Satellite s in list)
					all.Add(s.WithFixed(fixedPrns.Contains(s.PseudorandomNumber)));
			satellites = new SatelliteCollection(all);
		}

		/// <summary>A number with a '.', or NaN.</summary>
		private static double Number(string text)
		{
			double value;
			if (double.TryParse(text, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
				return value;
			return double.NaN;
		}

		/// <summary>Decimal degrees from "ddmm.mmmm" or "dddmm.mmmm"; NaN when not given.</summary>
		private static double Coordinate(string text, string hemisphere, string negative)
		{
			double value = Number(text);
			if (value < 0)
				return double.NaN;
			double degrees = System.Math.Floor(value / 100);
			degrees += (value - degrees * 100) / 60;
			return hemisphere == negative ? -degrees : degrees;
		}

		#endregion
	}
}
