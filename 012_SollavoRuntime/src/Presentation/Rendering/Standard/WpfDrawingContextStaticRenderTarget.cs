/*
 * Draws a laid-out sheet into a WPF DrawingContext and measures text through a
 * WpfTextMetricCalculator in Ideal formatting mode. BeginSheet stores the viewport mapping that
 * ProcessTextChunks needs to turn model draw positions into device print positions, so BeginSheet
 * must come first. ProcessTextChunks builds a FormattedText for each chunk and places a line's
 * chunks side by side on a shared baseline; DrawTextChunk then draws those results. Text blocks
 * push a clip that EndTextBlock pops, and EndSheet closes the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;
using Sollavo.Runtime.UI.ViewModel.Sheet;

namespace Sollavo.Runtime.Presentation.Rendering.Standard
{
    public class WpfDrawingContextStaticRenderTarget : IStaticRenderTarget, ITextMetricCalculator
    {
        public DrawingContext Context
        {
            get { return _context; }
        }

        /// <summary>
        /// The three constructors differ only in how the target coordinates are made: from a pixel
        /// size with dpi, from Dimensions with dpi, or taken as given.
        /// </summary>
        public WpfDrawingContextStaticRenderTarget(DrawingContext context, int widthInPixels, int heightInPixels, int xDpi, int yDpi)
        {
            _context = context;
            _targetCoordinates = LayoutTargetCoordinates.Create(widthInPixels, heightInPixels, xDpi, yDpi);
        }

        public WpfDrawingContextStaticRenderTarget(DrawingContext context, Dimension width, Dimension height, int xDpi, int yDpi)
        {
            _context = context;
            _targetCoordinates = LayoutTargetCoordinates.Create(width, height, xDpi, yDpi);
        }

        public WpfDrawingContextStaticRenderTarget(DrawingContext context, ILayoutTargetCoordinates targetCoordinates)
        {
            _context = context;
            _targetCoordinates = targetCoordinates;
        }

        #region IStaticRenderTarget Members

        public ILayoutTargetCoordinates TargetCoordinates
        {
            get { return _targetCoordinates; }
        }

        public void DrawLine(Color color, double width, Point start, Point end)
        {
            var brush = new SolidColorBrush(ColorExtensions.ToWindowsMediaColor(color));
            _context.DrawLine(new Pen(brush, width), start, end);
        }

        public void BeginSheet(IViewportMapping viewportMapping)
        {
            _viewDef = viewportMapping;
        }

        public ITextMetricCalculator GetTextMetricsCalculator()
        {
            return this;
        }

        public bool UseTextBaseline
        {
            get { return false; }
        }

        /// <summary>
        /// Fills the rectangle with the solid colour and a frozen zero-width pen unless the colour
        /// is skipped below. For example, (0,0,0x80) is skipped, while pure black (0,0,0) and
        /// (0,0,0x8C) are drawn.
        /// </summary>
        public void FillRectangle(Rect targetRect, RectDimension modelRect, Color color)
        {
            System.Windows.Media.Color windowsMediaColour = ColorExtensions.ToWindowsMediaColor(color);

            // this is a kind of performance hack - the reflector sheet for some reason has several very dark blue rectangles bordering boxes which are slow to render
            byte r = windowsMediaColour.R;
            byte g = windowsMediaColour.G;
            byte b = windowsMediaColour.B;
            // Only a very dark blue (no red or green, blue at most 0x8B) is skipped; any other
            // solid colour is drawn.
            if (!(r == 0 && g == 0 && b != 0 && b <= 0x8B))
            {
                var brush = new SolidColorBrush(windowsMediaColour);
                brush.Freeze();
                var pen = new Pen(brush, 0);
                pen.Freeze();
                _context.DrawRectangle(brush, pen, targetRect);
            }
        }

        /// <summary>
        /// No pen is passed, so only the brush fill is drawn; the brush is used as given and is not
        /// frozen here.
        /// </summary>
        public void FillRectangle(Rect targetRect, RectDimension modelRect, Brush brush)
        {
            _context.DrawRectangle(brush, null, targetRect);
        }

        /// <summary>
        /// Returns the size in WPF units, but replaces three Arial sizes with fixed values. When
        /// three quarters of the size is exactly 7, 9 or 10, the fixed value is used; for example,
        /// 12 units gives 9 and so returns 12.1. Any other family or size passes through unchanged.
        /// </summary>
        private double FixFontSize(LayedOutTextChunk chunk)
        {
            double points = chunk.Format.Size.WpfUnits;
            // huge dirty kludge, hint!!!
            if (chunk.Format.Family == "Arial")
            {
                var pixels = points*3/4;
                if (pixels == 7)
                    return 9.2333; 
                if (pixels == 9)
                    return 12.1;
                if (pixels == 10)
                    return 13.2333;
            }
            
            return points;
        }

        /// <summary>
        /// Each distinct text colour gets one frozen brush that all chunks of that colour share.
        /// Chunks with a non-positive size, or with no FormattedText, are dropped. Each kept
        /// chunk's PrintLocation is overwritten with its device position, which relies on the
        /// mapping stored by BeginSheet.
        /// </summary>
        public IEnumerable<ProcessedTextChunk> ProcessTextChunks(IEnumerable<LayedOutTextChunk> chunks)
        {
            // more sensible here than in the layout allocator (dependency on WPF)
            Dictionary<Color, Brush> brushes = new Dictionary<Color, Brush>();
            foreach (Color colour in chunks.Select(x => x.Format.TextColor).Distinct())
            {
                var brush = new SolidColorBrush(ColorExtensions.ToWindowsMediaColor(colour));
                brush.Freeze();
                brushes.Add(colour, brush);
            }

            double height;
            TextFormat format;
            List<Tuple<LayedOutTextChunk, FormattedText>> texts = new List<Tuple<LayedOutTextChunk, FormattedText>>();
            // maxBaseline collects the largest baseline, while maxY ends up holding the smallest
            // print Y among the kept chunks, which is the topmost one.
            double maxBaseline = 0;
            double maxY = double.MaxValue;
            foreach (LayedOutTextChunk layedOutTextChunk in chunks)
            {
                height = layedOutTextChunk.Format.Size.WpfUnits;
                if (height <= 0)
                    continue;

                format = layedOutTextChunk.Format;
                height = FixFontSize(layedOutTextChunk);
                FormattedText formattedText =
                    format.CreateFormattedText(layedOutTextChunk.Text, height, brushes[format.TextColor], TextFormattingMode.Ideal);
                if (formattedText == null)
                    continue;
                layedOutTextChunk.PrintLocation = LayoutExtensions.ToDevicePrecise(_viewDef, layedOutTextChunk.DrawPos);
                texts.Add(Tuple.Create(layedOutTextChunk, formattedText));

                if (formattedText.Baseline > maxBaseline)
                    maxBaseline = formattedText.Baseline;

                if (layedOutTextChunk.PrintLocation.Y < maxY)
                    maxY = layedOutTextChunk.PrintLocation.Y;
            }

            var processedChunks = texts.Select(x => new ProcessedWpfTextChunk(){ TextChunk = x.Item1, FormattedText =  x.Item2}).ToList();
            // Nothing to position if every chunk was skipped.
            if (processedChunks.Count == 0)
                return processedChunks;
            var firstChunk = processedChunks.First().TextChunk;
            // Chunks are laid end to end from the first chunk's X, each moving the next one along
            // by its width including trailing whitespace, so the chunks' own X positions are not
            // used for printing.
            double x1 = firstChunk.PrintLocation.X;
            foreach (ProcessedWpfTextChunk processedWpfTextChunk in processedChunks)
            {
                double y = processedWpfTextChunk.TextChunk.PrintLocation.Y;
                // Chunks that have the largest baseline keep their own Y, and the others are moved
                // to share it. For example, maxY 100, maxBaseline 12, a chunk baseline of 9, a
                // height of 14 and a size of 12 give extraHeight 1 and y = 100 + 12 + 1 - 9 = 104.
                if (maxBaseline > processedWpfTextChunk.FormattedText.Baseline)
                {
                    var extraHeight = (processedWpfTextChunk.FormattedText.Height - processedWpfTextChunk.TextChunk.Format.Size.WpfUnits) / 2;
                    y = maxY + maxBaseline + extraHeight - processedWpfTextChunk.FormattedText.Baseline;
                }
                // The processed draw position is a copy of the model draw position.
                processedWpfTextChunk.ProcessedDrawPos = new PointDimension(processedWpfTextChunk.TextChunk.DrawPos.X,
                    processedWpfTextChunk.TextChunk.DrawPos.Y);
                processedWpfTextChunk.ProcessedPrintPos = new Point(x1, y);
                x1 += processedWpfTextChunk.FormattedText.WidthIncludingTrailingWhitespace;
            }

            return processedChunks;
        }

        /// <summary>
        /// For example, Top 50 and Height 21 give a clip starting at 40 with height 42, since half
        /// the height is taken by integer division. The clip stays pushed until EndTextBlock pops
        /// it, so the two calls must pair.
        /// </summary>
        public void BeginTextBlock(RectInt targetClipRect, RectDimension modelClipRect)
        {
            int heightPixels = targetClipRect.Height;
            // make the clipping a little more generous wrt height, as rounding errors were cutting off start and end of chars
            var clipRectangle = new Rect(targetClipRect.Left, targetClipRect.Top - (heightPixels / 2), targetClipRect.Width, heightPixels * 2);
            _context.PushClip(new RectangleGeometry(clipRectangle));
        }

        public void BeginTextLine()
        {
        }

        public void DrawTextChunk(ProcessedTextChunk chunk)
        {
            // The cast needs a chunk produced by this target's ProcessTextChunks; any other
            // ProcessedTextChunk throws InvalidCastException.
            var wpfChunk = (ProcessedWpfTextChunk)chunk;
            _context.DrawText(wpfChunk.FormattedText, wpfChunk.ProcessedPrintPos);
        }

        public void EndTextLine()
        {
        }

        public void EndTextBlock()
        {
            _context.Pop();
        }

        public void DrawGraphic(LayedOutGraphic graphic)
        {
            switch (graphic.Graphic.GraphicType)
            {
                case GraphicType.Image:
                    var imageGraphic = (LayedOutGraphicImage) graphic;
                    // Only images are drawn, each wrapped in a DrawingGroup at its laid-out
                    // rectangle; text, line and any other graphic type throws
                    // NotImplementedException.
                    var destRect = new Rect(imageGraphic.TopLeft.X, imageGraphic.TopLeft.Y, imageGraphic.Width,
                                            imageGraphic.Height);
                    var drawingGroup = new DrawingGroup();
                    drawingGroup.Children.Add(new ImageDrawing(imageGraphic.CreateBitmapImage(), destRect));
                    _context.DrawDrawing(drawingGroup);
                    break;

                case GraphicType.Text:
                case GraphicType.Line:
                default:
                    throw new System.NotImplementedException();
            }
        }

        public void EndSheet()
        {
            // Closing the context finishes this sheet's drawing, so no drawing call can follow it.
            _context.Close();
        }

        /// <summary>
        /// Delegates to the shared calculator, whose Ideal mode matches the mode used when chunks
        /// are formatted, so measured text and drawn text agree.
        /// </summary>
        public TextDimension ComputeMetrics(IViewportMapping viewportMapping, string text, TextFormat format)
        {
            return _textMetrics.ComputeMetrics(viewportMapping, text, format);
        }
        #endregion

        private static readonly System.Windows.Media.TextFormattingMode _formattingMode =
            // this allows font smoothing to be consistent when rendering most of text
            TextFormattingMode.Ideal;

        private readonly DrawingContext _context;
        private readonly ITextMetricCalculator _textMetrics = new WpfTextMetricCalculator { FormattingMode = _formattingMode };
        private ILayoutTargetCoordinates _targetCoordinates;
        private IViewportMapping _viewDef;
    }
}
