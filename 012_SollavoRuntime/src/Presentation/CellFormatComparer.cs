/*
 * Orders cell formats by comparing their properties one after another: horizontal alignment, word
 * wrap, OCR alignment, vertical alignment, pattern background and foreground colors, pattern
 * style, then the left, right, top and bottom borders. The first non-zero comparison decides. Two
 * formats that differ only in their bottom border therefore sort by that border.
 */
using System.Collections.Generic;

namespace Sollavo.Runtime.Presentation
{
    public class CellFormatComparer : IComparer<ICellFormat>
    {
        /// <summary>
        /// The default instance of the CellFormatComparer
        /// </summary>
        public static readonly CellFormatComparer Default = new CellFormatComparer();

        public int Compare(ICellFormat x, ICellFormat y)
        {
            // The same reference, including two nulls, returns 0 before any property is read.
            if (ReferenceEquals(x, y)) return 0;

            int result = x.HorizontalAlignment.CompareTo(y.HorizontalAlignment);
            if (result != 0) return result;

            result = x.WordWrap.CompareTo(y.WordWrap);
            if (result != 0) return result;

            result = x.OcrAlignment.CompareTo(y.OcrAlignment);
            if (result != 0) return result;

            result = x.VerticalAlignment.CompareTo(y.VerticalAlignment);
            if (result != 0) return result;

            result = x.PatternBackgroundColor.CompareTo(y.PatternBackgroundColor);
            if (result != 0) return result;
            result = x.PatternForegroundColor.CompareTo(y.PatternForegroundColor);
            if (result != 0) return result;
            result = x.PatternStyle.CompareTo(y.PatternStyle);
            if (result != 0) return result;

            result = x.LeftBorder.CompareTo(y.LeftBorder);
            if (result != 0) return result;
            result = x.RightBorder.CompareTo(y.RightBorder);
            if (result != 0) return result;
            result = x.TopBorder.CompareTo(y.TopBorder);
            if (result != 0) return result;
            return x.BottomBorder.CompareTo(y.BottomBorder);
        }
    }
}
