using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout.Text
{
    /// <summary>
    /// Text placed in a rectangle of the sheet (a cell's or a text graphic's), as the text layout
    /// reads it; the measured block is kept on it until the text changes.
    /// </summary>
    public interface ILayedOutText
    {
        IFormattedText FormattedText { get; }
        bool WordWrap { get; }
        bool OcrAlignment { get; }
        RectDimension ModelTextRect { get; }
        Dimension ModelTextHorizontalCenter { get; }
        HorizontalAlignment HorizontalAlignment { get; }
        System.Windows.VerticalAlignment VerticalAlignment { get; }
        TextBlockWithMetrics BlockWithMetrics { get; set; }
    }
}
