// Stands in for the light-sensor part of the Windows Mobile Unified Sensor API (namespace Sensors; the
// HTC and Samsung light sensors reached through the vendors' libraries), as the program's
// Sensors/LightSensorFactory.cs needs it. This machine has neither vendor's sensor: each Create throws,
// which the factory takes to mean the sensor is absent.
using System;

namespace Sensors
{
	/// <summary>
	/// An ambient light sensor.
	/// </summary>
	public interface ILightSensor
	{
	}

	/// <summary>
	/// The light sensor of HTC devices.
	/// </summary>
	public static class HTCLightSensor
	{
		/// <summary>
		/// Opens the HTC light sensor; throws PlatformNotSupportedException, as there is none here.
		/// </summary>
		public static ILightSensor Create()
		{
			throw new PlatformNotSupportedException("This machine has no HTC light sensor.");
		}
	}

	/// <summary>
	/// The light sensor of Samsung devices.
	/// </summary>
	public static class SamsungLightSensor
	{
		/// <summary>
		/// Opens the Samsung light sensor; throws PlatformNotSupportedException, as there is none here.
		/// </summary>
		public static ILightSensor Create()
		{
			throw new PlatformNotSupportedException("This machine has no Samsung light sensor.");
		}
	}
}
