/*
 * Turns a cell presentation's format into the values used to draw it and move around it. Three
 * methods map horizontal alignment. With General, the value's type decides: dates, times and
 * numbers go right, and errors, strings, blanks and other types go left. Explicit alignments pass
 * through, and CenterAcrossCells is drawn centered. The two WPF mappings right-align booleans, but
 * HorizontalAlignmentResolveGeneral centers them. The remaining getters read CellFormat directly,
 * and CanBeTabbedInto combines visibility, binding and lock state.
 */
using System;
using Sollavo.Core.Collections;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Presentation
{
    public static class ICellPresentationExtensions
    {
        public static System.Windows.TextAlignment TextAlignmentForPresentation(this ICellPresentation cellPresentation, RawValue value)
        {
            // General is the only case where the value's type matters; every other setting is
            // mapped from the format alone.
            if (cellPresentation.CellFormat.HorizontalAlignment == HorizontalAlignment.General)
            {
                switch (value.ValueType)
                {
                    case RawValueType.Date:
                    case RawValueType.DateTime:
                    case RawValueType.Double:
                    case RawValueType.Int:
                        return System.Windows.TextAlignment.Right;
                    // Booleans are right-aligned here, the same as numbers.
                    case RawValueType.Bool:
                        return System.Windows.TextAlignment.Right;
                    case RawValueType.Error:
                        return System.Windows.TextAlignment.Left;
                       
                    case RawValueType.String:
                    case RawValueType.Blank:
                    default:
                        return System.Windows.TextAlignment.Left;
                }
            }
            else
            {
                // General never reaches this switch, so the default branch throws only for
                // alignment values other than Left, Center, CenterAcrossCells or Right.
                switch (cellPresentation.CellFormat.HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        return System.Windows.TextAlignment.Left;
                    case HorizontalAlignment.Center:
                    case HorizontalAlignment.CenterAcrossCells:
                        return System.Windows.TextAlignment.Center;
                    case HorizontalAlignment.Right:
                        return System.Windows.TextAlignment.Right;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public static System.Windows.HorizontalAlignment HorizontalAlignmentForPresentation(this ICellPresentation cellPresentation, RawValue value)
        {
            // Makes the same decision as TextAlignmentForPresentation, but returns the WPF layout
            // enum instead of the text enum.
            if (cellPresentation.CellFormat.HorizontalAlignment == HorizontalAlignment.General)
            {
                switch (value.ValueType)
                {
                    case RawValueType.Date:
                    case RawValueType.DateTime:
                    case RawValueType.Double:
                    case RawValueType.Int:
                        return System.Windows.HorizontalAlignment.Right;
                    case RawValueType.Bool:
                        return System.Windows.HorizontalAlignment.Right;
                    case RawValueType.Error:
                        return System.Windows.HorizontalAlignment.Left;

                    case RawValueType.String:
                    case RawValueType.Blank:
                    default:
                        return System.Windows.HorizontalAlignment.Left;
                }
            }
            else
            {
                switch (cellPresentation.CellFormat.HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        return System.Windows.HorizontalAlignment.Left;
                    case HorizontalAlignment.Center:
                    case HorizontalAlignment.CenterAcrossCells:
                        return System.Windows.HorizontalAlignment.Center;
                    case HorizontalAlignment.Right:
                        return System.Windows.HorizontalAlignment.Right;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Returns the model alignment with General replaced, so the result is never General.
        /// TextLayoutEngine's ComputeHorizontalOffset throws on General when OCR alignment is off.
        /// </summary>
        public static HorizontalAlignment HorizontalAlignmentResolveGeneral(this ICellPresentation cellPresentation, RawValue value)
        {
            if (cellPresentation.CellFormat.HorizontalAlignment == HorizontalAlignment.General)
            {
                switch (value.ValueType)
                {
                    case RawValueType.Date:
                    case RawValueType.DateTime:
                    case RawValueType.Double:
                    case RawValueType.Int:
                        return HorizontalAlignment.Right;
                    case RawValueType.Bool:
                        // Booleans are centered here, while both WPF mappings above right-align
                        // them.
                        return HorizontalAlignment.Center;
                    case RawValueType.Error:
                        return HorizontalAlignment.Left;

                    case RawValueType.String:
                    case RawValueType.Blank:
                    default:
                        return HorizontalAlignment.Left;
                }
            }
            else
            {
                // An explicit alignment, including CenterAcrossCells, is returned unchanged.
                return cellPresentation.CellFormat.HorizontalAlignment;
            }
        }

        /// <summary>
        /// The format already stores a WPF vertical alignment, so no mapping is needed.
        /// </summary>
        public static System.Windows.VerticalAlignment VerticalAlignmentResolve(this ICellPresentation cellPresentation)
        {
            return cellPresentation.CellFormat.VerticalAlignment;
        }

        public static bool WordWrapResolve(this ICellPresentation cellPresentation)
        {
            return cellPresentation.CellFormat.WordWrap;
        }

        public static bool OcrAlignmentResolve(this ICellPresentation cellPresentation)
        {
            return cellPresentation.CellFormat.OcrAlignment;
        }

        /// <summary>
        /// Returns a value indicating whether the cell presentation can be tabbed into.
        /// Note that this will not be the only criteria for Tabbing into a cell;
        /// the underlying document cell must also be "editable."
        /// </summary>
        public static bool CanBeTabbedInto(this ICellPresentation cell)
        {
            // Only matrix presentations have rows and columns. A hidden row or column blocks
            // tabbing whatever the lock state, and other presentations skip this check.
            var matrixCell = cell as IMatrixCellPresentation;
            if (matrixCell != null)
            {
                if (matrixCell.Row.Hidden || matrixCell.Column.Hidden)
                    return false;
            }

            // Beyond visibility, the cell needs a bound cell id and a lock state of Unlocked or
            // Overridable; any other lock state refuses tabbing. For example, an unlocked cell
            // with no BoundCellId returns false.
            return cell.BoundCellId != null &&
                   (cell.LockState == CellPresentationLockState.Unlocked ||
                    cell.LockState == CellPresentationLockState.Overridable);
        }
    }
}
