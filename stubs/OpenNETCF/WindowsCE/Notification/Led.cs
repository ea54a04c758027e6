// Stands in for OpenNETCF.WindowsCE.Notification.Led (OpenNETCF.WindowsCE.dll), the device's
// notification LEDs (LED 1 drives the vibration motor). This machine has none.

namespace OpenNETCF.WindowsCE.Notification
{
	/// <summary>
	/// The notification LEDs of the device: none here.
	/// </summary>
	public class Led
	{
		/// <summary>
		/// The states an LED can be put in.
		/// </summary>
		public enum LedState
		{
			/// <summary>Dark.</summary>
			Off,
			/// <summary>Lit.</summary>
			On
		}

		/// <summary>
		/// The number of LEDs: 0.
		/// </summary>
		public int Count
		{
			get { return 0; }
		}

		/// <summary>
		/// Sets LED <paramref name="led"/> to <paramref name="state"/>. There are no LEDs, so no index
		/// names one; nothing happens.
		/// </summary>
		public void SetLedStatus(int led, LedState state)
		{
		}
	}
}
