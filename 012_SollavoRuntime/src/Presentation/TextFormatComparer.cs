/*
 * Orders text formats field by field, in the order family, italic, underline, strikethrough,
 * stretch, weight, size, then text color; the first field that differs decides.
 */
using System;
using System.Collections.Generic;


namespace Sollavo.Runtime.Presentation
{

   public class TextFormatComparer : IComparer<TextFormat>
   {
      public static readonly TextFormatComparer Default = new TextFormatComparer();

      public int Compare(TextFormat x, TextFormat y)
      {
         // The same reference, including two nulls, compares equal. After that, null sorts before
         // any format, so Compare(null, f) is -1 and Compare(f, null) is 1.
         if (ReferenceEquals(x, y))
         {
            return 0;
         }
         if (ReferenceEquals(null, x))
         {
            return -1;
         }
         if (ReferenceEquals(null, y))
         {
            return 1;
         }
         int comparison = x.Family.CompareTo(y.Family);
         if (comparison != 0) return comparison;
         comparison = x.Italic.CompareTo(y.Italic);
         if (comparison != 0) return comparison;
         comparison = x.Underline.CompareTo(y.Underline);
         if (comparison != 0) return comparison;
         comparison = x.Strikethrough.CompareTo(y.Strikethrough);
         if (comparison != 0) return comparison;
         comparison = x.Stretch.CompareTo(y.Stretch);
         if (comparison != 0) return comparison;
         comparison = x.Weight.CompareTo(y.Weight);
         if (comparison != 0) return comparison;
         comparison = x.Size.CompareTo(y.Size);
         if (comparison != 0) return comparison;
         // Color is compared last, so two formats that differ in both size and color are ordered
         // by size.
         comparison = x.TextColor.CompareTo(y.TextColor);
         return comparison;
      }
   }
}
