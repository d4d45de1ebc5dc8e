using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;

namespace Sollavo.Runtime.Presentation.Rendering
{
    /// <summary>
    /// A surface StaticSheetRenderer draws a laid-out sheet on: a sheet is begun, filled, drawn
    /// on and its text blocks written line by line, then ended.
    /// </summary>
    public interface IStaticRenderTarget
    {
        void BeginSheet(IViewportMapping viewportMapping);

        ITextMetricCalculator GetTextMetricsCalculator();

        bool UseTextBaseline { get; }

        void FillRectangle(Rect targetRect, RectDimension modelRect, Color color);

        void FillRectangle(Rect targetRect, RectDimension modelRect, Brush brush);

        void DrawGraphic(LayedOutGraphic graphic);

        void BeginTextBlock(RectInt targetClipRect, RectDimension modelClipRect);

        IEnumerable<ProcessedTextChunk> ProcessTextChunks(IEnumerable<LayedOutTextChunk> chunks);

        void BeginTextLine();

        void DrawTextChunk(ProcessedTextChunk chunk);

        void EndTextLine();

        void EndTextBlock();

        void EndSheet();
    }
}
