// Stands in for the GeoFramework GPS library (not available here): detection of a GPS receiver
// on the serial ports and the stream that reads it, as GPSmeter's callers use them.
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using GeoFramework.Gps.Nmea;

namespace GeoFramework.IO
{
	/// <summary>Handles an event about a device.</summary>
	public delegate void DeviceEventHandler(object sender, DeviceEventArgs e);

	/// <summary>An event about a device.</summary>
	public class DeviceEventArgs : EventArgs
	{
		private readonly Device device;

		internal DeviceEventArgs(Device device)
		{
			this.device = device;
		}

		/// <summary>The device.</summary>
		public Device Device { get { return device; } }
	}

	/// <summary>
	/// A device that may be a GPS receiver.
	/// </summary>
	public abstract class Device
	{
	}

	/// <summary>
	/// A serial port at a baud rate.
	/// </summary>
	internal class SerialDevice : Device
	{
		internal readonly string Port;
		internal readonly int BaudRate;

		internal SerialDevice(string port, int baudRate)
		{
			Port = port;
			BaudRate = baudRate;
		}

		/// <summary>The port and baud rate, e.g. "/dev/ttyUSB0 (4800 baud)".</summary>
		public override string ToString()
		{
			return Port + " (" + BaudRate + " baud)";
		}
	}

	/// <summary>
	/// Finds GPS receivers: tries each serial port the system lists at the usual baud rates and
	/// takes one that sends a valid NMEA sentence. Bluetooth and shared GPS drivers do not exist
	/// here.
	/// </summary>
	public static class Devices
	{
		private static readonly int[] baudRates = { 4800, 9600, 38400 };
		/// <summary>How long a port may take to send a sentence, in milliseconds.</summary>
		private const int ListenTime = 2000;
		private static volatile bool cancel;
		private static volatile bool inProgress;

		/// <summary>Raised when detection starts.</summary>
		public static event EventHandler DeviceDetectionStarted;
		/// <summary>Raised when detection has ended.</summary>
		public static event EventHandler DeviceDetectionCompleted;
		/// <summary>Raised when a device is tried.</summary>
		public static event DeviceEventHandler DeviceDetectionAttempted;
		/// <summary>Raised when a device sends NMEA sentences.</summary>
		public static event DeviceEventHandler DeviceDetected;
		/// <summary>Raised when a device cannot be opened or sends no NMEA sentence.</summary>
		public static event DeviceEventHandler DeviceFailure;
		/// <summary>Raised when detection itself fails.</summary>
		public static event ExceptionEventHandler DeviceDetectionExceptionOccurred;

		/// <summary>Whether Bluetooth devices may be used (there are none here).</summary>
		public static bool AllowBluetoothConnections { get; set; }

		/// <summary>Whether serial ports are tried.</summary>
		public static bool AllowSerialConnections { get; set; } = true;

		/// <summary>Whether a shared GPS driver may be used (there is none here).</summary>
		public static bool AllowSharedGpsDeviceConnections { get; set; }

		/// <summary>Whether detection stops at the first receiver found.</summary>
		public static bool IsOnlyFirstDeviceDetected { get; set; } = true;

		/// <summary>Whether a shared GPS driver is set up by itself (there is none here).</summary>
		public static bool IsSharedGpsDeviceAutomaticallyConfigured { get; set; }

		/// <summary>True while detection runs.</summary>
		public static bool IsDetectionInProgress { get { return inProgress; } }

		/// <summary>Ends a running detection; does nothing otherwise.</summary>
		public static void CancelDetection()
		{
			if (inProgress)
				cancel = true;
		}

		/// <summary>Ends a running detection. Devices may still be used afterwards.</summary>
		public static void Dispose()
		{
			CancelDetection();
		}

		/// <summary>
		/// Tries the serial ports and returns the first receiver's data, open; null when none
		/// is found or detection was cancelled.
		/// </summary>
		internal static Stream Detect()
		{
			cancel = false;
			inProgress = true;
			Stream found = null;
			if (DeviceDetectionStarted != null)
				DeviceDetectionStarted(null, EventArgs.Empty);
			try
			{
				foreach (string port in AllowSerialConnections ? SerialPort.GetPortNames() : new string[0])
				{
					foreach (int baud in baudRates)
					{
						if (cancel || (found != null && IsOnlyFirstDeviceDetected))
							break;
						SerialDevice device = new SerialDevice(port, baud);
						if (DeviceDetectionAttempted != null)
							DeviceDetectionAttempted(null, new DeviceEventArgs(device));
						bool rateSet;
						Stream stream = Open(device, out rateSet);
						if (stream != null && SendsNmea(stream))
						{
							if (DeviceDetected != null)
								DeviceDetected(null, new DeviceEventArgs(device));
							if (found == null)
								found = stream;
							else
								stream.Close();
							break;
						}
						if (stream != null)
							stream.Close();
						if (!cancel && DeviceFailure != null)
							DeviceFailure(null, new DeviceEventArgs(device));
						if (!rateSet)
							break;
					}
				}
			}
			catch (Exception ex)
			{
				if (DeviceDetectionExceptionOccurred != null)
					DeviceDetectionExceptionOccurred(null, new ExceptionEventArgs(ex));
			}
			if (cancel && found != null)
			{
				found.Close();
				found = null;
			}
			inProgress = false;
			if (DeviceDetectionCompleted != null)
				DeviceDetectionCompleted(null, EventArgs.Empty);
			return found;
		}

		/// <summary>
		/// Opens the device's port at its baud rate; null when it cannot be opened.
		/// <paramref name="rateSet"/> is false when the port had to be read as a plain file.
		/// </summary>
		private static Stream Open(SerialDevice device, out bool rateSet)
		{
			rateSet = true;
			try
			{
				SerialPort sp = new SerialPort(device.Port, device.BaudRate);
				sp.ReadTimeout = ListenTime;
				sp.Open();
				return sp.BaseStream;
			}
			catch (IOException)
			{
				// Mono cannot open a pseudo-terminal as a serial port (it has no modem lines);
				// such a port is read as it is, without line settings.
				rateSet = false;
			}
			catch (Exception)
			{
				return null;
			}
			try
			{
				return new FileStream(device.Port, FileMode.Open, FileAccess.Read);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>True when a valid sentence comes within the listening time.</summary>
		private static bool SendsNmea(Stream stream)
		{
			bool valid = false;
			// A plain file read cannot time out, so the listening runs on a thread of its own.
			Thread listener = new Thread(() =>
			{
				try
				{
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					string line;
					while (!valid && (line = reader.ReadLine()) != null)
						valid = new NmeaSentence(line).IsValid;
				}
				catch (Exception)
				{
					// The port stayed silent or was closed.
				}
			});
			listener.IsBackground = true;
			listener.Start();
			DateTime end = DateTime.UtcNow.AddMilliseconds(ListenTime);
			while (!listener.Join(100) && DateTime.UtcNow < end && !cancel)
			{
			}
			return valid;
		}
	}

	/// <summary>
	/// The NMEA data of the GPS receiver <see cref="Devices"/> finds. Detection runs at the
	/// first read; without a receiver the stream ends at once.
	/// </summary>
	public class GpsStream : Stream
	{
		private Stream source;
		private bool detected;
		private volatile bool closed;

		/// <summary>Creates the stream; the receiver is looked for at the first read.</summary>
		public GpsStream()
		{
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new NotSupportedException(); } }

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Reads what the receiver sends, waiting for it; 0 once closed or when there is no
		/// receiver.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (!detected)
			{
				detected = true;
				source = Devices.Detect();
				if (source != null && source.CanTimeout)
					source.ReadTimeout = 500;
				if (source != null && closed)
					source.Close();
			}
			while (source != null && !closed)
			{
				try
				{
					return source.Read(buffer, offset, count);
				}
				catch (TimeoutException)
				{
				}
			}
			return 0;
		}

		public override void Flush()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		/// <summary>Closes the receiver's data.</summary>
		protected override void Dispose(bool disposing)
		{
			closed = true;
			if (source != null)
				source.Close();
			base.Dispose(disposing);
		}
	}
}
