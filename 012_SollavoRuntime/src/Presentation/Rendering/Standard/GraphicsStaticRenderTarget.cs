/*
 * Renders a laid-out sheet onto a System.Drawing Graphics and also measures text for layout, so
 * measuring and drawing use the same fonts. A caller drives it through BeginSheet, then text
 * blocks made of lines of chunks, then EndSheet. Only BeginTextBlock and EndTextBlock change state
 * on the Graphics: the first sets a clip and the second clears it. Model colours become GDI+
 * colours through their Argb value, and GetFont builds a new font for each call at the horizontal
 * dpi.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;

namespace Sollavo.Runtime.Presentation.Rendering.Standard
{
    public class GraphicsStaticRenderTarget : IStaticRenderTarget, ITextMetricCalculator
    {
        /// <summary>
        /// Builds the target coordinates from the pixel size and the given dpi; these dpi values,
        /// not the Graphics' own, are later used for font sizes and metric conversion.
        /// </summary>
        public GraphicsStaticRenderTarget(Graphics graphics, int widthInPixels, int heightInPixels, int xDpi, int yDpi)
        {
            _context = graphics;
            _dpiX = xDpi;
            _dpiY = yDpi;
            _targetCoordinates = LayoutTargetCoordinates.Create(widthInPixels, heightInPixels, xDpi, yDpi);
        }

        /// <summary>
        /// Takes the dpi from the Graphics itself, truncated to int, so a device at 96.5 dpi counts
        /// as 96; the coordinates are used as given.
        /// </summary>
        public GraphicsStaticRenderTarget(Graphics graphics, ILayoutTargetCoordinates targetCoordinates)
        {
            _context = graphics;
            _dpiX = (int) _context.DpiX;
            _dpiY = (int) _context.DpiY;
            _targetCoordinates = targetCoordinates;
        }

        #region IStaticRenderTarget Members

        public void BeginSheet(IViewportMapping viewportMapping)
        {
        }

        public ITextMetricCalculator GetTextMetricsCalculator()
        {
            return this;
        }

        public bool UseTextBaseline
        {
            get { return false; }
        }

        public ILayoutTargetCoordinates TargetCoordinates
        {
            get { return _targetCoordinates; }
        }

        /// <summary>
        /// The end points are truncated to whole pixels, so 10.9 becomes 10, while the pen width
        /// stays fractional as a float.
        /// </summary>
        public void DrawLine(Color color, double width, System.Windows.Point start, System.Windows.Point end)
        {
            var netColor = System.Drawing.Color.FromArgb((int) color.Argb);
            var netStart = new System.Drawing.Point((int) start.X, (int) start.Y);
            var netEnd = new System.Drawing.Point((int) end.X, (int) end.Y);
            _context.DrawLine(new Pen(netColor, (float) width), netStart, netEnd);
        }

        public void FillRectangle(System.Windows.Rect targetRect, RectDimension modelRect, Color color)
        {
            using (var brush = new SolidBrush(System.Drawing.Color.FromArgb((int) color.Argb)))
                _context.FillRectangle(brush, (float) targetRect.X, (float) targetRect.Y, (float) targetRect.Width, (float) targetRect.Height);
        }

        public void FillRectangle(System.Windows.Rect targetRect, RectDimension modelRect, System.Windows.Media.Brush brush)
        {
        }

        public IEnumerable<ProcessedTextChunk> ProcessTextChunks(IEnumerable<LayedOutTextChunk> chunks)
        {
            return DefaultProcessedTextChunk.Process(chunks);
        }

        /// <summary>
        /// Replaces any clip on the Graphics with the target rectangle. EndTextBlock resets the
        /// clip completely, so when an inner block ends it would also remove an outer block's clip.
        /// </summary>
        public void BeginTextBlock(RectInt targetClipRect, RectDimension modelClipRect)
        {
            RectInt t = targetClipRect;
            _context.SetClip(new Rectangle(t.Left, t.Top, t.Width, t.Height));
        }

        public void BeginTextLine()
        {
        }

        /// <summary>
        /// Draws at the processed print position, read as pixels; the font is sized at the
        /// horizontal dpi and disposed once the string is drawn.
        /// </summary>
        public void DrawTextChunk(ProcessedTextChunk chunk)
        {
            TextFormat format = chunk.TextChunk.Format;
            string text = chunk.TextChunk.Text;
            var netColor = System.Drawing.Color.FromArgb((int) format.TextColor.Argb);
            var brush = new SolidBrush(netColor);
            using (Font font = GetFont(format, _dpiX))
            {
                float x = Convert.ToSingle(chunk.ProcessedPrintPos.X);
                float y = Convert.ToSingle(chunk.ProcessedPrintPos.Y);
                _context.DrawString(text, font, brush, x, y);
            }
        }

        public void EndTextLine()
        {
        }

        public void EndTextBlock()
        {
            _context.ResetClip();
        }

        /// <summary>
        /// Only image graphics are drawn: the bitmap's stream is decoded into a GDI+ Image and
        /// scaled into a rectangle whose corner and size are truncated to ints. Text, line and any
        /// other type throws NotImplementedException.
        /// </summary>
        public void DrawGraphic(LayedOutGraphic graphic)
        {
            switch (graphic.Graphic.GraphicType)
            {
                case GraphicType.Image:
                    var imageGraphic = (LayedOutGraphicImage) graphic;
                    var dest = new Rectangle((int) imageGraphic.TopLeft.X, (int) imageGraphic.TopLeft.Y,
                                            (int) imageGraphic.Width, (int) imageGraphic.Height);
                    using (Image image = Image.FromStream(imageGraphic.CreateBitmapImage().StreamSource))
                        _context.DrawImage(image, dest);
                    break;

                case GraphicType.Text:
                case GraphicType.Line:
                default:
                    throw new NotImplementedException();
            }
        }

        public void EndSheet()
        {
        }

        /// <summary>
        /// Height is the font's pixel height converted at the vertical dpi, and width comes from
        /// MeasureString converted at the horizontal dpi. Descent scales that height by the
        /// family's cell descent over its line spacing, both given in design units.
        /// </summary>
        public TextDimension ComputeMetrics(IViewportMapping viewportMapping, string text, TextFormat format)
        {
            using (Font font = GetFont(format, _dpiX))
            {
                int height = font.Height;
                int lineSpacing = font.FontFamily.GetLineSpacing(font.Style);
                int lineDescent = font.FontFamily.GetCellDescent(font.Style);
                Dimension height2 = Dimension.FromSpecifiedDpi(height, _dpiY);
                // For example, a height of 20 pixels with a descent of 400 and a line spacing of
                // 2000 gives a descent of one fifth of the height, worth 4 pixels.
                Dimension descent = lineDescent*height2/lineSpacing;
                Dimension width = Dimension.FromSpecifiedDpi(_context.MeasureString(text, font).Width, _dpiX);
                return new TextDimension(height2, width, descent);
            }
        }

        #endregion

        /// <summary>
        /// Adds the bold, underline and italic flags to Regular and sizes the font in pixels at the
        /// given dpi; the caller owns the returned Font and must dispose it.
        /// </summary>
        private static Font GetFont(TextFormat format, int dpi)
        {
            FontStyle style = FontStyle.Regular;
            if (format.IsBold())
                style |= FontStyle.Bold;
            if (format.Underline)
                style |= FontStyle.Underline;
            if (format.Italic)
                style |= FontStyle.Italic;
            var font = new Font(format.Family, (float) format.Size.AtSpecifiedDpi(dpi), style, GraphicsUnit.Pixel);
            return font;
        }

        private readonly Graphics _context;
        private readonly int _dpiX;
        private readonly int _dpiY;
        private ILayoutTargetCoordinates _targetCoordinates;
    }
}
