// Stands in for OpenNETCF.Windows.Forms.BatteryLife and PowerStatus (OpenNETCF.Windows.Forms.dll),
// which read the device's battery. This machine has no battery: it reads as on mains, full.

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// Gives access to the power status of the machine.
	/// </summary>
	public class BatteryLife : System.IDisposable
	{
		private readonly PowerStatus status = new PowerStatus();

		/// <summary>
		/// The power status; it reports the current values on every read.
		/// </summary>
		public PowerStatus PowerStatus
		{
			get { return status; }
		}

		/// <summary>
		/// Releases nothing: the stand-in holds no resources.
		/// </summary>
		public void Dispose()
		{
		}
	}

	/// <summary>
	/// The power status of the machine: on mains, with the battery full.
	/// </summary>
	public class PowerStatus
	{
		/// <summary>
		/// The charge left, in percent (0 to 100). On mains without a battery: 100.
		/// </summary>
		public byte BatteryLifePercent
		{
			get { return 100; }
		}
	}
}
