/*
 * Derives WPF drawing objects from a runtime text format: a solid brush from its text colour, and
 * a typeface from its family, italic flag, OpenType weight and OpenType stretch.
 */
using Sollavo.Runtime.Presentation;
using System.Windows.Media;

namespace System.Windows.Media
{
    public static class SystemWindowsMediaITextFormatExtensions
    {
        public static Brush GetBrush(this TextFormat textFormat)
        {
            return textFormat.TextColor.GetBrush();
        }

        public static Typeface GetTypeface(this TextFormat textFormat)
        {
            // A format that is not italic gets the normal style, so oblique is never produced.
            var style = FontStyles.Normal;

            if (textFormat.Italic)
            {
                style = FontStyles.Italic;
            }

            return new Typeface(new FontFamily(textFormat.Family), style, FontWeight.FromOpenTypeWeight(textFormat.Weight), FontStretch.FromOpenTypeStretch(textFormat.Stretch));
        }
    }
}
