using System.Drawing;
using System.IO;

namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// The surface a map session draws its tiles on.
	/// </summary>
	public interface IMapRenderer
	{
		/// <summary>
		/// Decodes a tile (PNG or JPEG) read from a download or the file cache. Throws when the
		/// data is no image.
		/// </summary>
		Image GetBitmapFromStream(Stream stream);

		/// <summary>
		/// Draws a tile image into the given rectangle of the surface.
		/// </summary>
		void DrawBitmap(Image bitmap, Rectangle destination);
	}
}
