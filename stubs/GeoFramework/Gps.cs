// Stands in for the GeoFramework GPS library (not available here): the interpreter base that
// reads a GPS stream, precision, fix and satellite types, as GPSmeter's callers use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace GeoFramework.Gps
{
	/// <summary>
	/// Reads lines of GPS data from <see cref="BaseStream"/> on a thread of its own.
	/// </summary>
	public abstract class Interpreter
	{
		private Stream baseStream;
		private volatile bool running;

		/// <summary>Raised when <see cref="Start"/> begins.</summary>
		public event CancelableEventHandler Connecting;
		/// <summary>Raised when <see cref="Start"/> has started reading.</summary>
		public event EventHandler Connected;
		/// <summary>Raised when <see cref="Stop"/> begins.</summary>
		public event EventHandler Disconnecting;
		/// <summary>Raised when <see cref="Stop"/> has stopped reading.</summary>
		public event EventHandler Disconnected;

		/// <summary>The stream <see cref="Start"/> reads.</summary>
		public Stream BaseStream
		{
			get { return baseStream; }
			set { baseStream = value; }
		}

		/// <summary>
		/// Starts reading <see cref="BaseStream"/> line by line in the background; does nothing
		/// while already reading.
		/// </summary>
		public void Start()
		{
			if (running)
				return;
			if (Connecting != null)
				Connecting(this, new CancelableEventArgs());
			running = true;
			Thread reader = new Thread(Read);
			reader.IsBackground = true;
			reader.Start(baseStream);
			if (Connected != null)
				Connected(this, EventArgs.Empty);
		}

		/// <summary>
		/// Stops reading and closes <see cref="BaseStream"/>; does nothing when not reading.
		/// </summary>
		public void Stop()
		{
			if (!running)
				return;
			if (Disconnecting != null)
				Disconnecting(this, EventArgs.Empty);
			running = false;
			if (baseStream != null)
				baseStream.Close();
			if (Disconnected != null)
				Disconnected(this, EventArgs.Empty);
		}

		/// <summary>Handles one line read from the stream.</summary>
		protected abstract void OnLineRead(string line);

		private void Read(object source)
		{
			Stream stream = (Stream)source;
			StringBuilder line = new StringBuilder();
			byte[] buffer = new byte[512];
			try
			{
				int count;
				while (running && (count = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					for (int i = 0; i < count && running; i++)
					{
						if (buffer[i] == '\n')
						{
							OnLineRead(line.ToString().Trim());
							line.Length = 0;
						}
						else
							line.Append((char)buffer[i]);
					}
				}
			}
			catch (Exception)
			{
				// A stream that fails or is closed under the reader ends the reading.
			}
		}
	}

	/// <summary>
	/// How the satellites' geometry dilutes the precision of a fix; lower is better.
	/// </summary>
	public struct DilutionOfPrecision
	{
		private readonly double value;

		/// <summary>No value known yet.</summary>
		internal static readonly DilutionOfPrecision Invalid = new DilutionOfPrecision(double.NaN);
		/// <summary>The worst value a receiver reports.</summary>
		internal static readonly DilutionOfPrecision Maximum = new DilutionOfPrecision(50);

		/// <summary>Creates a dilution of precision.</summary>
		public DilutionOfPrecision(double value)
		{
			this.value = value;
		}

		/// <summary>The value.</summary>
		public double Value { get { return value; } }

		/// <summary>The usual classification of the value.</summary>
		public DilutionOfPrecisionRating Rating
		{
			get
			{
				if (double.IsNaN(value)) return DilutionOfPrecisionRating.Unknown;
				if (value < 1) return DilutionOfPrecisionRating.Ideal;
				if (value <= 2) return DilutionOfPrecisionRating.Excellent;
				if (value <= 5) return DilutionOfPrecisionRating.Good;
				if (value <= 10) return DilutionOfPrecisionRating.Moderate;
				if (value <= 20) return DilutionOfPrecisionRating.Fair;
				return DilutionOfPrecisionRating.Poor;
			}
		}

		/// <summary>Reads a number in the current culture.</summary>
		public static DilutionOfPrecision Parse(string value)
		{
			return new DilutionOfPrecision(double.Parse(value, CultureInfo.CurrentCulture));
		}

		public static explicit operator DilutionOfPrecision(double value)
		{
			return new DilutionOfPrecision(value);
		}

		public static bool operator >(DilutionOfPrecision left, DilutionOfPrecision right)
		{
			return left.value > right.value;
		}

		public static bool operator <(DilutionOfPrecision left, DilutionOfPrecision right)
		{
			return left.value < right.value;
		}
	}

	/// <summary>
	/// The classes of <see cref="DilutionOfPrecision"/>.
	/// </summary>
	public enum DilutionOfPrecisionRating
	{
		Unknown,
		Ideal,
		Excellent,
		Good,
		Moderate,
		Fair,
		Poor
	}

	/// <summary>
	/// Whether a fix is had, and in how many dimensions.
	/// </summary>
	public enum FixMethod
	{
		NoFix,
		Fix2D,
		Fix3D
	}

	/// <summary>
	/// Whether the receiver chooses between 2D and 3D fixes itself.
	/// </summary>
	public enum FixMode
	{
		Unknown,
		Automatic,
		Manual
	}

	/// <summary>
	/// The kind of fix, as in the quality field of a GGA sentence.
	/// </summary>
	public enum FixQuality
	{
		Unknown,
		NoFix,
		GpsFix,
		DifferentialGpsFix,
		PulsePerSecond,
		FixedRealTimeKinematic,
		FloatRealTimeKinematic,
		Estimated,
		ManualInput,
		Simulated
	}

	/// <summary>
	/// The strength of a satellite's signal in dB-Hz.
	/// </summary>
	public struct SignalToNoiseRatio
	{
		private readonly int value;

		/// <summary>The strongest signal a receiver reports.</summary>
		public static readonly SignalToNoiseRatio FullSignal = new SignalToNoiseRatio(50);

		internal SignalToNoiseRatio(int value)
		{
			this.value = value;
		}

		/// <summary>The value in dB-Hz.</summary>
		public int Value { get { return value; } }

		/// <summary>The class of the value.</summary>
		public SignalToNoiseRatioRating Rating
		{
			get
			{
				if (value <= 0) return SignalToNoiseRatioRating.None;
				if (value < 15) return SignalToNoiseRatioRating.Poor;
				if (value < 30) return SignalToNoiseRatioRating.Moderate;
				if (value < 40) return SignalToNoiseRatioRating.Good;
				return SignalToNoiseRatioRating.Excellent;
			}
		}
	}

	/// <summary>
	/// The classes of <see cref="SignalToNoiseRatio"/>.
	/// </summary>
	public enum SignalToNoiseRatioRating
	{
		None,
		Poor,
		Moderate,
		Good,
		Excellent
	}

	/// <summary>
	/// A satellite in view.
	/// </summary>
	public class Satellite
	{
		private readonly int prn;
		private readonly Elevation elevation;
		private readonly Azimuth azimuth;
		private readonly SignalToNoiseRatio snr;
		private readonly bool isFixed;

		internal Satellite(int prn, Elevation elevation, Azimuth azimuth, SignalToNoiseRatio snr, bool isFixed)
		{
			this.prn = prn;
			this.elevation = elevation;
			this.azimuth = azimuth;
			this.snr = snr;
			this.isFixed = isFixed;
		}

		/// <summary>The satellite's number.</summary>
		public int PseudorandomNumber { get { return prn; } }

		/// <summary>The angle above the horizon.</summary>
		public Elevation Elevation { get { return elevation; } }

		/// <summary>The direction from north.</summary>
		public Azimuth Azimuth { get { return azimuth; } }

		/// <summary>The signal strength.</summary>
		public SignalToNoiseRatio SignalToNoiseRatio { get { return snr; } }

		/// <summary>True when the satellite is used in the current fix.</summary>
		public bool IsFixed { get { return isFixed; } }

		/// <summary>True when the satellite's signal is received.</summary>
		public bool IsTracked { get { return snr.Value > 0; } }

		internal Satellite WithFixed(bool value)
		{
			return new Satellite(prn, elevation, azimuth, snr, value);
		}
	}

	/// <summary>
	/// Satellites in view. A collection never changes once made.
	/// </summary>
	public class SatelliteCollection
	{
		private readonly List<Satellite> satellites;

		internal SatelliteCollection(IEnumerable<Satellite> satellites)
		{
			this.satellites = new List<Satellite>(satellites);
		}

		/// <summary>The number of satellites.</summary>
		public int Count { get { return satellites.Count; } }

		/// <summary>The satellite at <paramref name="index"/>.</summary>
		public Satellite this[int index] { get { return satellites[index]; } }

		/// <summary>The satellites used in the current fix.</summary>
		public SatelliteCollection FixedSatellites
		{
			get { return new SatelliteCollection(satellites.FindAll(s => s.IsFixed)); }
		}

		/// <summary>The satellites whose signal is received.</summary>
		public SatelliteCollection TrackedSatellites
		{
			get { return new SatelliteCollection(satellites.FindAll(s => s.IsTracked)); }
		}

		/// <summary>The sum of the satellites' signal strengths.</summary>
		public SignalToNoiseRatio TotalSignalStrength
		{
			get
			{
				int sum = 0;
				foreach (Satellite s in satellites)
					sum += s.SignalToNoiseRatio.Value;
				return new SignalToNoiseRatio(sum);
			}
		}
	}
}
