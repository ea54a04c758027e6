using System.Drawing;
using System.IO;

namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// Draws map tiles with a System.Drawing.Graphics, such as one made from a back buffer.
	/// </summary>
	public class GraphicsRenderer : IMapRenderer
	{
		Graphics myGraphics;

		/// <summary>
		/// The surface the tiles are drawn on.
		/// </summary>
		public Graphics Graphics
		{
			get { return myGraphics; }
			set { myGraphics = value; }
		}

		/// <summary>
		/// Copies the decoded image, so the stream may be closed afterwards.
		/// </summary>
		public Image GetBitmapFromStream(Stream stream)
		{
			using (Image image = Image.FromStream(stream))
			{
				return new Bitmap(image);
			}
		}

		public void DrawBitmap(Image bitmap, Rectangle destination)
		{
			myGraphics.DrawImage(bitmap, destination);
		}
	}
}
