// Stands in for OpenNETCF.WindowsCE.PowerManagement (OpenNETCF.WindowsCE.dll), which kept the device
// from suspending. This machine does not suspend under the program, so there is nothing to reset.

namespace OpenNETCF.WindowsCE
{
	/// <summary>
	/// The power management of the device.
	/// </summary>
	public static class PowerManagement
	{
		/// <summary>
		/// Tells the system the user is still there, so that it does not go idle. Nothing goes idle
		/// here; safe to call from any thread.
		/// </summary>
		public static void ResetSystemIdleTimer()
		{
		}
	}
}
