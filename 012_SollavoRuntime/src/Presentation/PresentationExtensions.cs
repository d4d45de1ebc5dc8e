/*
 * Packs the visible parts of a cell format into a 32-bit hash, and copies a cell format into a
 * CellFormatDelta.
 */
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation
{
    public static class PresentationExtensions
    {
        public static int ComputeHashCode(this ICellFormat format)
        {
            unchecked
            {
                // Horizontal alignment sits in the high bits, followed by 3 bits for vertical
                // alignment, 1 for word wrap and 5 for the pattern style. The shift by 16 then
                // frees the low half for four 4-bit border styles. Bits pushed past bit 31 are
                // dropped under unchecked.
                uint value = (uint) format.HorizontalAlignment;
                value = (value << 3) | (uint) format.VerticalAlignment;
                value = (value << 1) | (uint) (format.WordWrap ? 1 : 0);
                value = (value << 5) | (uint) format.PatternStyle;

                value <<= 16;
                uint border = (uint) format.RightBorder.Style | (uint) format.LeftBorder.Style << 4
                    | (uint) format.TopBorder.Style << 8 | (uint) format.BottomBorder.Style << 12;
                value |= border;

                Color color = format.RightBorder.Color;
                // The red channel of each border colour takes one byte: right, left, top, then
                // bottom. Those bytes are XORed over the layout above.
                border = ((uint) (color.Red | format.LeftBorder.Color.Red << 8 | format.TopBorder.Color.Red << 16)) |
                    (uint) format.BottomBorder.Color.Red << 24;
                value ^= border;

                // The product of the background's Bgr and the foreground's Rgb wraps around under
                // unchecked before being mixed in.
                value ^= format.PatternBackgroundColor.Bgr * format.PatternForegroundColor.Rgb;

                return (int) value;
            }
        }

        public static CellFormatDelta ToDelta(this ICellFormat format)
        {
            // The delta is filled from the format's alignment, pattern and four border properties.
            var newDelta = new CellFormatDelta
            {
                HorizontalAlignment = format.HorizontalAlignment,
                VerticalAlignment = format.VerticalAlignment,
                PatternBackgroundColor = format.PatternBackgroundColor,
                PatternForegroundColor = format.PatternForegroundColor,
                PatternStyle = format.PatternStyle,
                LeftBorder = format.LeftBorder,
                RightBorder = format.RightBorder,
                TopBorder = format.TopBorder,
                BottomBorder = format.BottomBorder
            };
            return newDelta;
        }
    }
}
