/*
 * Implements the static render target with page coordinates at 72 dpi and keeps the file it is
 * given. Its drawing, clipping and sheet methods do nothing, and text chunks go through the
 * default processing.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;

namespace Sollavo.Runtime.Presentation.Rendering.Standard
{
	public class PdfStaticRenderTarget : IStaticRenderTarget
	{
		public PdfStaticRenderTarget( FileInfo file, Dimension width, Dimension height )
		{
			_file = file;
			// At 72 dpi, one target unit equals one point in both directions.
			_targetCoordinates = LayoutTargetCoordinates.Create(width, height, 72, 72);
		}

		#region IStaticRenderTarget Members

		public ILayoutTargetCoordinates TargetCoordinates
		{
			get { return _targetCoordinates; }
		}

		public void BeginSheet(IViewportMapping viewportMapping)
		{
		}

		public ITextMetricCalculator GetTextMetricsCalculator()
		{
			// Callers get null from this target rather than a metric calculator.
			return null;
		}

		public bool UseTextBaseline
		{
			// Unlike the Graphics, Html and WPF targets, this one asks for text to be placed by
			// its baseline.
			get { return true; }
		}

		public void DrawLine(Color color, double width, Point start, Point end)
		{
		}

		public void FillRectangle(Rect targetRect, RectDimension modelRect, Color color)
		{
		}

		public void FillRectangle(Rect targetRect, RectDimension modelRect, Brush brush)
		{
		}

		public IEnumerable<ProcessedTextChunk> ProcessTextChunks( IEnumerable<LayedOutTextChunk> chunks )
		{
			return DefaultProcessedTextChunk.Process( chunks );
		}

		public void BeginTextBlock( RectInt targetClipRect, RectDimension modelClipRect )
		{
		}

		public void BeginTextLine()
		{
		}

		public void EndTextLine()
		{
		}

		public void EndTextBlock()
		{
		}

		public void DrawTextChunk( ProcessedTextChunk chunk )
		{
		}

		public void DrawGraphic( LayedOutGraphic graphic )
		{
		}

		public void EndSheet()
		{
		}

		#endregion

		private readonly FileInfo _file;
		private ILayoutTargetCoordinates _targetCoordinates;
	}
}
