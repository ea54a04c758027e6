// Stands in for the G-sensor part of the Windows Mobile Unified Sensor API (namespace Sensors; HTC and
// Samsung motion sensors reached through the vendors' libraries). This machine has no G-sensor: the
// factory finds none.

namespace Sensors
{
	/// <summary>
	/// How the device is held, as the G-sensor reports it.
	/// </summary>
	public enum ScreenOrientation
	{
		/// <summary>Turned left, on its side.</summary>
		Landscape = 0,
		/// <summary>Turned right, on its side.</summary>
		ReverseLandscape = 1,
		/// <summary>Upright.</summary>
		Portrait = 2,
		/// <summary>Upside down.</summary>
		ReversePortrait = 3,
		/// <summary>Lying with the screen down.</summary>
		FaceDown = 4
	}

	/// <summary>
	/// Handles <see cref="IGSensor.OrientationChanged"/>.
	/// </summary>
	public delegate void OrientationChangedHandler(IGSensor sender);

	/// <summary>
	/// A G-sensor (accelerometer).
	/// </summary>
	public interface IGSensor : System.IDisposable
	{
		/// <summary>
		/// How the device is held now.
		/// </summary>
		ScreenOrientation Orientation { get; }

		/// <summary>
		/// Raised when the device is turned.
		/// </summary>
		event OrientationChangedHandler OrientationChanged;
	}

	/// <summary>
	/// Finds the G-sensor of the device.
	/// </summary>
	public static class GSensorFactory
	{
		/// <summary>
		/// Returns the device's G-sensor, or null when it has none, as here.
		/// </summary>
		public static IGSensor CreateGSensor()
		{
			return null;
		}
	}
}
