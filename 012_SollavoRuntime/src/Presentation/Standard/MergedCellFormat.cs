/*
 * Presents an original cell format with a delta laid over it, resolving each property on every
 * read: a property comes from the delta when the delta's flag for it is set, and from the original
 * otherwise. Set replaces both sources in place, so one instance can be reused and later reads
 * reflect the new pair. Ordering and equality go through CellFormatComparer.Default, and the hash
 * comes from ComputeHashCode.
 */
using System;
using System.Windows;


namespace Sollavo.Runtime.Presentation.Standard
{

   public class MergedCellFormat : ICellFormat
   {
      private ICellFormat _original;
      private ICellFormatDelta _delta;

      public MergedCellFormat(ICellFormat original, ICellFormatDelta delta)
      {
         _original = original;
         _delta = delta;
      }

      public void Set(ICellFormat original, ICellFormatDelta delta)
      {
         _original = original;
         _delta = delta;
      }

      #region Object Interface

      public int CompareTo(ICellFormat other)
      {
         return CellFormatComparer.Default.Compare(this, other);
      }

      /// <summary>
      /// Equal means the comparer returns 0, not that the two are the same reference.
      /// </summary>
      public bool Equals(ICellFormat other)
      {
         return CompareTo(other) == 0;
      }

      #endregion

      #region ICellFormat Members

      /// <summary>
      /// Always -1, unlike the copies kept by CellFormatCache, which carry their table position.
      /// </summary>
      public int Index
      {
         get { return -1; }
      }

      public HorizontalAlignment HorizontalAlignment
      {
         get
         {
            // Example: with only HasHorizontalAlignment set in the flags, this returns the delta's
            // alignment, while VerticalAlignment and every other property fall back to the
            // original.
            return (_delta.Flags & CellFormatDeltaFlags.HasHorizontalAlignment) == 0
               ? _original.HorizontalAlignment
               : _delta.HorizontalAlignment;
         }
      }

      public VerticalAlignment VerticalAlignment
      {
         get
         {
            return (_delta.Flags & CellFormatDeltaFlags.HasVerticalAlignment) == 0
               ? _original.VerticalAlignment
               : _delta.VerticalAlignment;
         }
      }

      public bool WordWrap
      {
         get
         {
            return (_delta.Flags & CellFormatDeltaFlags.HasWordWrap) == 0
               ? _original.WordWrap
               : _delta.WordWrap;
         }
      }

      public bool OcrAlignment
      {
         get
         {
            return (_delta.Flags & CellFormatDeltaFlags.HasOcrAlignment) == 0
               ? _original.OcrAlignment
               : _delta.OcrAlignment;
         }
      }

      /// <summary>
      /// Each color has its own flag, so a delta can replace the background and keep the original
      /// foreground.
      /// </summary>
      public Color PatternBackgroundColor
      {
         get
         {
            return (_delta.Flags & CellFormatDeltaFlags.HasPatternBackgroundColor) == 0
               ? _original.PatternBackgroundColor
               : _delta.PatternBackgroundColor;
         }
      }

      public Color PatternForegroundColor
      {
         get
         {
            return (_delta.Flags & CellFormatDeltaFlags.HasPatternForegroundColor) == 0
               ? _original.PatternForegroundColor
               : _delta.PatternForegroundColor;
         }
      }

      public CellPatternStyle PatternStyle
      {
         get
         {
            return (_delta.Flags & CellFormatDeltaFlags.HasPatternStyle) == 0
               ? _original.PatternStyle
               : _delta.PatternStyle;
         }
      }

      /// <summary>
      /// Each border side has its own flag, so a delta can override one side and leave the others.
      /// </summary>
      public ICellBorder LeftBorder
      {
         get { return (_delta.Flags & CellFormatDeltaFlags.HasLeftBorder) == 0 ? _original.LeftBorder : _delta.LeftBorder; }
      }

      public ICellBorder RightBorder
      {
         get
         {
            return (_delta.Flags & CellFormatDeltaFlags.HasRightBorder) == 0 ? _original.RightBorder : _delta.RightBorder;
         }
      }

      public ICellBorder TopBorder
      {
         get { return (_delta.Flags & CellFormatDeltaFlags.HasTopBorder) == 0 ? _original.TopBorder : _delta.TopBorder; }
      }

      public ICellBorder BottomBorder
      {
         get
         {
            return (_delta.Flags & CellFormatDeltaFlags.HasBottomBorder) == 0
               ? _original.BottomBorder
               : _delta.BottomBorder;
         }
      }

      #endregion

      public override int GetHashCode()
      {
         return this.ComputeHashCode();
      }
   }
}
