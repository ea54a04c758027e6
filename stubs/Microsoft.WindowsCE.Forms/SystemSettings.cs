// Stands in for Microsoft.WindowsCE.Forms.SystemSettings (Microsoft.WindowsCE.Forms.dll), which read
// and turned the device's screen. A desktop screen is not turned by the program: the rotation asked for
// is kept. The property is typed with the Windows Forms ScreenOrientation (same values Angle0 to
// Angle270), because the program also imports System.Windows.Forms and names the type unqualified.
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	/// <summary>
	/// Settings of the device's display.
	/// </summary>
	public static class SystemSettings
	{
		/// <summary>
		/// The rotation of the screen; it starts at the desktop's (Angle0) and keeps what is set.
		/// </summary>
		public static ScreenOrientation ScreenOrientation { get; set; }
	}
}
