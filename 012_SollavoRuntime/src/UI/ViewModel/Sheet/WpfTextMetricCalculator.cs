/*
 * Measures text for layout with WPF FormattedText. The font size is turned into pixels using the
 * viewport's horizontal scale, and the text is laid out with a typeface built from the TextFormat.
 * The pixel height and baseline offset are then mapped back to dimension units through the
 * vertical scale, and the width through the horizontal scale, so anisotropic viewports measure
 * correctly. FormattingMode starts as Ideal and is passed to every measurement.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation.Values.Tables;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class WpfTextMetricCalculator : ITextMetricCalculator
    {
        public TextFormattingMode FormattingMode { get; set; }

        public WpfTextMetricCalculator()
        {
            FormattingMode = TextFormattingMode.Ideal;
        }

        /// <summary>
        /// Weight and stretch come as OpenType numeric values, such as 400 or 700 for weight, and
        /// are converted to WPF structures.
        /// </summary>
        static Typeface GetTypeface(TextFormat format)
        {
            var fontFamily = new FontFamily(format.Family);
            var fontStyle = format.Italic ? FontStyles.Italic : FontStyles.Normal;
            var fontWeight = FontWeight.FromOpenTypeWeight(format.Weight);
            var fontStretch = FontStretch.FromOpenTypeStretch(format.Stretch);
            return new Typeface(fontFamily, fontStyle, fontWeight, fontStretch);
        }

        public TextDimension ComputeMetrics(IViewportMapping viewportMapping, string text, TextFormat format)
        {
            var horizontalScale = viewportMapping.GetHorizontalScale();
            var verticalScale = viewportMapping.GetVerticalScale();
            // Only the horizontal scale sets the font size, even when the vertical scale differs.
            double size = horizontalScale.DimensionToDoublePixels(format.Size);

            // Compute metrics in requested units, we treat the horizontal and verticals seperately to allow
            // for possibly anisotropic scaling otherwise most vector paths won't scale the way we expect(rectangles => circles, etc.)
            if (size > 0)
            {
                var typeface = GetTypeface(format);

                // A fixed culture keeps the measurement independent of the machine's current
                // culture.
                var formattedText = new FormattedText(text, CultureInfo.GetCultureInfo("en-us"),
                    FlowDirection.LeftToRight, typeface, size, Brushes.Black, null, FormattingMode);
                var realHeight = verticalScale.DoublePixelsToDimension(formattedText.Height);
                // Trailing spaces count toward the width, so "ab " measures wider than "ab".
                var realWidth = horizontalScale.DoublePixelsToDimension(formattedText.WidthIncludingTrailingWhitespace);
                // Height minus Baseline is the distance from the baseline to the bottom of the
                // line. For example, Height 20 px with Baseline 16 px gives 4 px before it is
                // converted.
                var realBaseline = verticalScale.DoublePixelsToDimension(formattedText.Height - formattedText.Baseline);
                return new TextDimension(realHeight, realWidth, realBaseline);
            }

            // A font size of zero or less returns a zero dimension without building a typeface.
            return TextDimension.Zero;
        }
    }
}
