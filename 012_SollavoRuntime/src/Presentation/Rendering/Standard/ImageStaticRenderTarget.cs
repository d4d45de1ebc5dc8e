/*
 * Renders onto a System.Drawing Image through a Graphics created from it, using the image's pixel
 * size and either the image's own resolution, truncated to int, or a dpi the caller gives.
 */
using System.Drawing;

namespace Sollavo.Runtime.Presentation.Rendering.Standard
{
	public class ImageStaticRenderTarget : GraphicsStaticRenderTarget
	{
		public ImageStaticRenderTarget(Image image)
			: base(Graphics.FromImage(image), image.Width, image.Height, (int)image.HorizontalResolution, (int)image.VerticalResolution)
		{
		}

		public ImageStaticRenderTarget(Image image, int xDpi, int yDpi)
			: base(Graphics.FromImage(image), image.Width, image.Height, xDpi, yDpi)
		{
		}
	}
}
