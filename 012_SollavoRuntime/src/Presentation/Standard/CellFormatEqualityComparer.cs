/*
 * Decides when two cell formats count as equal for the cache lookup: borders, pattern style,
 * alignments, word wrap and OCR alignment must match, and pattern colors count only when the style
 * is not None.
 */
using System;
using System.Collections.Generic;


namespace Sollavo.Runtime.Presentation.Standard
{

   public class CellFormatEqualityComparer : IEqualityComparer<ICellFormat>
   {
      public Boolean Equals(ICellFormat x, ICellFormat y)
      {
         // Neither argument may be null. The two styles are already known to be equal, so testing
         // x alone for None covers y.
         return
            x.BottomBorder == y.BottomBorder &&
            x.TopBorder == y.TopBorder &&
            x.LeftBorder == y.LeftBorder &&
            x.RightBorder == y.RightBorder &&
            x.PatternStyle == y.PatternStyle &&
            (
              x.PatternStyle == CellPatternStyle.None ||
              (
                x.PatternForegroundColor == y.PatternForegroundColor &&
                x.PatternBackgroundColor == y.PatternBackgroundColor
              )
            ) &&
            x.HorizontalAlignment == y.HorizontalAlignment &&
            x.VerticalAlignment == y.VerticalAlignment &&
            x.WordWrap == y.WordWrap &&
            x.OcrAlignment == y.OcrAlignment;
      }

      public Int32 GetHashCode(ICellFormat obj)
      {
         return obj.ComputeHashCode();
      }
   }
}
