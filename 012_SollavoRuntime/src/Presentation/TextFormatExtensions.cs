/*
 * Extension methods that convert between full text formats and partial format deltas, and turn a
 * text format into WPF text objects. Apply overlays a delta on a base format field by field.
 * ToDelta produces a delta with every field set, and ToTextFormat overlays a delta on the default
 * format. CreateFormattedText builds a typeface from weight, family, style and stretch, then adds
 * underline and strikethrough decorations.
 */
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Delta;
using System.Windows;
using System.Windows.Media;

namespace Sollavo.Runtime.Presentation
{
    public static class TextFormatExtensions
    {
        /// <summary>
        /// Builds a new format in which each field comes from the delta when its optional has a
        /// value, and from the base otherwise. For example, a delta carrying only Italic = true
        /// over a bold, size-12 format gives a bold, italic, size-12 format.
        /// </summary>
        public static TextFormat Apply(this TextFormat format, TextFormatDelta delta)
        {
            return new TextFormat(
                delta.Weight.HasValue ? delta.Weight.Value : format.Weight,
                delta.Size.HasValue ? delta.Size.Value : format.Size,
                delta.Family.HasValue ? delta.Family.Value : format.Family,
                delta.Italic.HasValue ? delta.Italic.Value : format.Italic,
                delta.Underline.HasValue ? delta.Underline.Value : format.Underline,
                delta.Strikethrough.HasValue ? delta.Strikethrough.Value : format.Strikethrough,
                delta.Stretch.HasValue ? delta.Stretch.Value : format.Stretch,
                delta.TextColor.HasValue ? delta.TextColor.Value : format.TextColor);
        }

        /// <summary>
        /// Every optional is filled, so Apply(x.ToDelta()) on any base reproduces x in every field.
        /// </summary>
        public static TextFormatDelta ToDelta(this TextFormat format)
        {
            return new TextFormatDelta
            {
                Weight = Optional.Create(format.Weight),
                Size = Optional.Create(format.Size),
                Family = Optional.Create(format.Family),
                Italic = Optional.Create(format.Italic),
                Underline = Optional.Create(format.Underline),
                Strikethrough = Optional.Create(format.Strikethrough),
                Stretch = Optional.Create(format.Stretch),
                TextColor = Optional.Create(format.TextColor),
            };
        }

        /// <summary>
        /// Font size comes from emSize and colour from brush. format.Size and format.TextColor are
        /// not read here, so callers who want them must pass them in. Italic maps to the italic
        /// style, while weight and stretch are read as OpenType values.
        /// </summary>
        public static FormattedText CreateFormattedText(
            this TextFormat format,
            string text,
            double emSize,
            Brush brush,
            TextFormattingMode formattingMode = TextFormattingMode.Ideal)
        {
            // Define Typeface      
            FontStyle fontstyle = (format.Italic) ? FontStyles.Italic : FontStyles.Normal;
            FontFamily fontfamily = new FontFamily(format.Family);
            FontWeight fontweight = FontWeight.FromOpenTypeWeight(format.Weight);
            FontStretch fontstretch = FontStretch.FromOpenTypeStretch(format.Stretch);
            Typeface face = new Typeface(fontfamily, fontstyle, fontweight, fontstretch);

            // Uses the current UI culture, left-to-right flow and no number substitution.
            FormattedText formattedText = new FormattedText(
                text,
                System.Globalization.CultureInfo.CurrentUICulture,
                FlowDirection.LeftToRight,
                face,
                emSize,
                brush,
                null,
                formattingMode);

            // Decorations cover the whole text. When neither flag is set, an empty collection is
            // still assigned.
            TextDecorationCollection tdc = new TextDecorationCollection();
            if (format.Strikethrough)
                tdc.Add(TextDecorations.Strikethrough);
            if (format.Underline)
                tdc.Add(TextDecorations.Underline);
            formattedText.SetTextDecorations(tdc);

            return formattedText;
        }

        public static TextFormat ToTextFormat(this TextFormatDelta delta)
        {
            // Any field the delta leaves empty takes its value from TextFormat.DefaultFormat.
            return TextFormat.DefaultFormat.Apply(delta);
        }

        public static bool IsBold(this TextFormat format)
        {
            // Weight is on the OpenType scale, so 600 counts as bold while 500 and 400 do not.
            return format.Weight > 500;
        }

        public static TextFormat WithColor(this TextFormat format, Color color)
        {
            // Copies every field except the colour, which is replaced by the given one.
            return new TextFormat(
                format.Weight,
                format.Size,
                format.Family,
                format.Italic,
                format.Underline,
                format.Strikethrough,
                format.Stretch,
                color);
        }
    }
}
