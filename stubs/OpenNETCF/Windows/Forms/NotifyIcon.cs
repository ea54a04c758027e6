// Stands in for OpenNETCF.Windows.Forms.NotifyIcon (OpenNETCF.Windows.Forms.dll), the program's icon
// in the taskbar. Here it hands on to the Windows Forms NotifyIcon (the system tray, where the
// desktop has one).
using System;
using System.ComponentModel;
using System.Drawing;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// An icon in the taskbar's notification area that raises Click when tapped.
	/// </summary>
	public class NotifyIcon : Component
	{
		private readonly System.Windows.Forms.NotifyIcon icon = new System.Windows.Forms.NotifyIcon();

		/// <summary>
		/// Creates the icon, hidden.
		/// </summary>
		public NotifyIcon()
		{
			icon.Click += delegate { Click?.Invoke(this, EventArgs.Empty); };
		}

		/// <summary>
		/// Raised when the icon is clicked.
		/// </summary>
		public event EventHandler Click;

		/// <summary>
		/// The image shown.
		/// </summary>
		public Icon Icon
		{
			get { return icon.Icon; }
			set { icon.Icon = value; }
		}

		/// <summary>
		/// Whether the icon is shown.
		/// </summary>
		public bool Visible
		{
			get { return icon.Visible; }
			set { icon.Visible = value; }
		}

		/// <summary>
		/// Removes the icon from the notification area.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				icon.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
