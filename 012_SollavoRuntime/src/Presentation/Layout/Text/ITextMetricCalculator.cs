using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout.Text
{
    /// <summary>
    /// Measures a run of text in one format as a device would draw it.
    /// </summary>
    public interface ITextMetricCalculator
    {
        TextDimension ComputeMetrics(IViewportMapping viewportMapping, string text, TextFormat format);
    }
}
