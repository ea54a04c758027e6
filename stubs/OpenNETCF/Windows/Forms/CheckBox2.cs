// Stands in for OpenNETCF.Windows.Forms.CheckBox2 (OpenNETCF.Windows.Forms.dll), a check box with a
// border and a colour for its box. Here the Windows Forms CheckBox does the work.
using System.Drawing;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// A Windows Forms check box that also takes the border style and box colour of the original.
	/// </summary>
	public class CheckBox2 : System.Windows.Forms.CheckBox
	{
		/// <summary>
		/// The border drawn around the control (kept; the check box draws none).
		/// </summary>
		public System.Windows.Forms.BorderStyle BorderStyle { get; set; }

		/// <summary>
		/// The colour of the box (kept; the check box draws it in the system colours).
		/// </summary>
		public Color CheckBoxColor { get; set; }
	}
}
