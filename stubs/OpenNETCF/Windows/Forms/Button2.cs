// Stands in for OpenNETCF.Windows.Forms.Button2 (OpenNETCF.Windows.Forms.dll), a button whose border
// style and colours can be set. Here a Windows Forms Label does the work: it draws the border, the
// back colour and the centred text, and raises the mouse events.
using System.Drawing;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// A button with a settable border style, drawn by a centred Windows Forms label.
	/// </summary>
	public class Button2 : System.Windows.Forms.Label
	{
		/// <summary>
		/// Creates the button with its text centred.
		/// </summary>
		public Button2()
		{
			TextAlign = ContentAlignment.MiddleCenter;
		}

		/// <summary>
		/// Whether a focus frame is drawn. The label never takes the focus, so it never draws one.
		/// </summary>
		public bool ShowFocusBorder { get; set; }
	}
}
