// Stand-in for WPF's text measuring (FormattedText, Typeface, FontFamily, FontStyle(s),
// FlowDirection, NumberSubstitution, TextFormattingMode; PresentationCore), with the members
// 012's WpfTextMetricCalculator calls, which the HTML render target measures text with. The
// measuring hands on to GDI+ (System.Drawing): the size is in device-independent pixels, the
// font family the one GDI+ finds for the name (its default where there is none).
using System.Drawing;
using System.Globalization;
using System.Windows.Media;

namespace System.Windows
{
    public enum FlowDirection
    {
        LeftToRight
    }

    public struct FontStyle
    {
        internal bool IsItalic;
    }

    public static class FontStyles
    {
        public static FontStyle Normal => new FontStyle();

        public static FontStyle Italic => new FontStyle { IsItalic = true };
    }
}

namespace System.Windows.Media
{
    public enum TextFormattingMode
    {
        Ideal
    }

    public class NumberSubstitution
    {
    }

    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            Source = familyName;
        }

        public string Source { get; private set; }
    }

    public class Typeface
    {
        public Typeface(FontFamily fontFamily, FontStyle style, FontWeight weight, FontStretch stretch)
        {
            FontFamily = fontFamily;
            Style = style;
            Weight = weight;
        }

        public FontFamily FontFamily { get; private set; }
        public FontStyle Style { get; private set; }
        public FontWeight Weight { get; private set; }
    }

    public class FormattedText
    {
        private static readonly Graphics Measure = Graphics.FromImage(new Bitmap(1, 1));

        public FormattedText(string textToFormat, CultureInfo culture, FlowDirection flowDirection, Typeface typeface,
                             double emSize, Brush foreground, NumberSubstitution numberSubstitution, TextFormattingMode textFormattingMode)
        {
            var style = System.Drawing.FontStyle.Regular;
            if (typeface.Style.IsItalic)
                style |= System.Drawing.FontStyle.Italic;
            if (typeface.Weight.ToOpenTypeWeight() >= 600)
                style |= System.Drawing.FontStyle.Bold;
            using (var font = new Font(typeface.FontFamily.Source, (float) emSize, style, GraphicsUnit.Pixel))
            using (var format = (StringFormat) StringFormat.GenericTypographic.Clone())
            {
                double emHeight = font.FontFamily.GetEmHeight(font.Style);
                Height = emSize * font.FontFamily.GetLineSpacing(font.Style) / emHeight;
                Baseline = emSize * font.FontFamily.GetCellAscent(font.Style) / emHeight;
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                lock (Measure)
                    WidthIncludingTrailingWhitespace = Measure.MeasureString(textToFormat, font, PointF.Empty, format).Width;
            }
        }

        /// <summary>The line's height: the font's line spacing at the size.</summary>
        public double Height { get; private set; }

        /// <summary>From the line's top to the baseline: the font's ascent at the size.</summary>
        public double Baseline { get; private set; }

        public double WidthIncludingTrailingWhitespace { get; private set; }
    }
}
