// Stands in for OpenNETCF.Windows.Forms.GroupBox (OpenNETCF.Windows.Forms.dll), the Compact
// Framework's group box. Here the Windows Forms GroupBox does the work.

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// A frame around a group of controls: the Windows Forms GroupBox.
	/// </summary>
	public class GroupBox : System.Windows.Forms.GroupBox
	{
	}
}
