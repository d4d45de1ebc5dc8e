/*
 * A cell format whose properties can all be set freely, with Index fixed at -1. Ordering and both
 * Equals overloads go through CellFormatComparer.Default, so any ICellFormat the comparer ranks
 * level counts as equal, and hashing uses ComputeHashCode.
 */
using System;
using System.Windows;


namespace Sollavo.Runtime.Presentation.Standard
{

   public class MutableCellFormat : ICellFormat
   {
      #region ICellFormat

      public int Index
      {
         get { return -1; }
      }

      public HorizontalAlignment HorizontalAlignment { get; set; }
      public VerticalAlignment VerticalAlignment { get; set; }
      public bool WordWrap { get; set; }
      public bool OcrAlignment { get; set; }

      public Color PatternBackgroundColor { get; set; }

      public Color PatternForegroundColor { get; set; }

      public CellPatternStyle PatternStyle { get; set; }

      public ICellBorder LeftBorder { get; set; }
      public ICellBorder RightBorder { get; set; }
      public ICellBorder TopBorder { get; set; }
      public ICellBorder BottomBorder { get; set; }

      public int CompareTo(ICellFormat other)
      {
         return CellFormatComparer.Default.Compare(this, other);
      }

      public bool Equals(ICellFormat other)
      {
         return CompareTo(other) == 0;
      }

      #endregion

      #region Overrides of Object

      /// <summary>
      /// Rejects null and any object that is not an ICellFormat before comparing; a reference to
      /// this instance is equal without comparing.
      /// </summary>
      public override bool Equals(Object obj)
      {
         if (ReferenceEquals(null, obj)) return false;
         if (ReferenceEquals(this, obj)) return true;
         if (!(obj is ICellFormat)) return false;
         return Equals((ICellFormat) obj);
      }

      public override int GetHashCode()
      {
         return this.ComputeHashCode();
      }
      #endregion
   }
}
