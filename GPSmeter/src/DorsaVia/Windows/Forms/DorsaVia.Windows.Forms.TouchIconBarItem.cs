using System;
using System.Drawing;

namespace DorsaVia.Windows.Forms
{
	/// <summary>
	/// One entry of a <see cref="HorizontalTouchIconBar"/>.
	/// </summary>
	public class TouchIconBarItem
	{
		/// <summary>
		/// The picture shown while the item is not active.
		/// </summary>
		public Image Image { get; set; }

		/// <summary>
		/// The picture shown while the item is active or pressed.
		/// </summary>
		public Image ActiveImage { get; set; }

		private string title;

		/// <summary>
		/// The bar that last drew the item; it is redrawn when the title changes, since it shows
		/// the title where the picture is missing.
		/// </summary>
		internal HorizontalTouchIconBar Owner;

		/// <summary>
		/// The item's name, e.g. for the module announcer.
		/// </summary>
		public string Title
		{
			get { return title; }
			set
			{
				title = value;
				if (Owner != null)
				{
					Owner.Invalidate();
				}
			}
		}

		/// <summary>
		/// A one-line description of the item.
		/// </summary>
		public string Subtitle { get; set; }
	}
}
