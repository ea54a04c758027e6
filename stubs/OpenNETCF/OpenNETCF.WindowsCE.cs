// Stands in for OpenNETCF.WindowsCE (OpenNETCF Smart Device Framework): only the members that
// DorsaVia.GPS.GeoFence calls. No power manager or notification LED exists here.
using System;

namespace OpenNETCF.WindowsCE
{
	/// <summary>
	/// The device's power management.
	/// </summary>
	public static class PowerManagement
	{
		/// <summary>Keeps the device from going idle; the desktop does not sleep on it, so nothing to do.</summary>
		public static void ResetSystemIdleTimer()
		{
		}
	}
}

namespace OpenNETCF.WindowsCE.Notification
{
	/// <summary>
	/// The device's notification LEDs (the vibration motor is LED 1). There are none here.
	/// </summary>
	public class Led
	{
		/// <summary>The states of a LED.</summary>
		public enum LedState
		{
			Off,
			On,
			Blink
		}

		/// <summary>The number of LEDs: none.</summary>
		public int Count { get { return 0; } }

		/// <summary>Sets a LED's state; there is none to set.</summary>
		public void SetLedStatus(int led, LedState state)
		{
		}
	}
}
