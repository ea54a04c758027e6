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

		/// <summary>
		/// The item's name, e.g. for the module announcer.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// A one-line description of the item.
		/// </summary>
		public string Subtitle { get; set; }
	}
}
