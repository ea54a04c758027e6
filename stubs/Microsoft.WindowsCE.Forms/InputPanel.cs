// Stands in for Microsoft.WindowsCE.Forms.InputPanel (Microsoft.WindowsCE.Forms.dll), the soft
// keyboard (SIP) of the device. A desktop has a real keyboard and no soft one: the panel is down
// unless the program raises it, and takes no room on the screen.
using System;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
	/// <summary>
	/// The soft keyboard: whether it is up, and the room it takes.
	/// </summary>
	public class InputPanel
	{
		private bool enabled;

		/// <summary>
		/// Whether the keyboard is up. Setting it to another value raises <see cref="EnabledChanged"/>.
		/// </summary>
		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (enabled != value)
				{
					enabled = value;
					EnabledChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The screen area the keyboard covers: none, as there is no soft keyboard.
		/// </summary>
		public Rectangle Bounds
		{
			get { return Rectangle.Empty; }
		}

		/// <summary>
		/// Raised when the keyboard goes up or down.
		/// </summary>
		public event EventHandler EnabledChanged;
	}
}
