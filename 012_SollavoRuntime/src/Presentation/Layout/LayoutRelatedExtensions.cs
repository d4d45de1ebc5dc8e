/*
 * Extension methods over ISheetLayout that read the visible parts of its positioned rows and
 * columns and move its viewport. MakeRangeVisible and GetNextVisiblePosInDirection each work out a
 * new upper-left cell, counted from 1, and pass it to MoveModelViewport. MakeRangeVisible does
 * this so that a whole range comes into view. GetNextVisiblePosInDirection does it so that a
 * one-cell move skips hidden rows or columns and scrolls by one when the target leaves the view.
 * Row and column numbers in VisibleRange count from 1, while PositionedRows and PositionedCols are
 * indexed from 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Presentation.Layout
{
    public static class LayoutRelatedExtensions
    {
        /// <summary>
        /// Takes PositionedCols from the zero-based index of the first visible column, passing the
        /// visible column count as SubList's second argument.
        /// </summary>
        public static IList<PositionedColumn> VisiblePositionedCols(this ISheetLayout sheet)
        {
            MatrixRange visibleRange = sheet.VisibleRange;
            return sheet.PositionedCols.SubList(visibleRange.Cell1.Column - 1, visibleRange.NumCols);
        }

        /// <summary>
        /// Same as VisiblePositionedCols, applied to rows.
        /// </summary>
        public static IList<PositionedRow> VisiblePositionedRows(this ISheetLayout sheet)
        {
            MatrixRange visibleRange = sheet.VisibleRange;
            return sheet.PositionedRows.SubList(visibleRange.Cell1.Row - 1, visibleRange.NumRows);
        }

        /// <summary>
        /// Scrolls the visible area of the sheet layout to show the entire range
        /// </summary>
        /// <param name="sheetLayout">The sheet layout in question</param>
        /// <param name="range">The matrix range</param>
        public static void MakeRangeVisible(this ISheetLayout sheetLayout, MatrixRange range)
        {
            Dimension deviceViewHeight = sheetLayout.ViewportMapping.ModelViewport.Height;
            Dimension deviceViewWidth = sheetLayout.ViewportMapping.ModelViewport.Width;
            var currView = sheetLayout.ViewportMapping.ModelViewport;
            var rngView = sheetLayout.MatrixRangeToModelDimensions(range);
            // A range that already lies inside the viewport leaves the scroll position as it is.
            if(currView.Contains(rngView))
                return;

            // Each axis keeps its current first visible row or column unless the range sticks out
            // on that axis.
            int newToRow = sheetLayout.VisibleRange.Row1, newToCol = sheetLayout.VisibleRange.Column1;

            if (rngView.ExtendsAbove(currView))
            {
                newToRow = range.Row1;
            }
            else if (rngView.ExtendsBelow(currView))
            {
                // Walks back from the range's last row, measuring from that row's end to the start
                // of row tmpIdx, until the span reaches the view height or the list runs out.
                // Example: rows 20 high, view 50, Row2 = 10. Indexes 9 and 8 give spans 20 and 40;
                // index 7 gives 60 and stops, so newToRow = 9 and rows 9 to 10 fill the bottom.
                int rng2idx = range.Row2 - 1;
                int tmpIdx = range.Row2 - 1;
                PositionedRow rng2 = sheetLayout.PositionedRows[rng2idx];
                while (tmpIdx >= 0 && rng2.EndPosition - sheetLayout.PositionedRows[tmpIdx].StartPosition < deviceViewHeight)
                    tmpIdx--;

                // tmpIdx is the zero-based index of the first row that did not fit; adding 1 makes
                // it a row number, and adding 1 more moves to the row after it.
                newToRow = tmpIdx + 2;
                                      
                // For a range taller than the view, this keeps the range's first row at the top
                // instead of its last row at the bottom.
                if (newToRow > range.Row1)
                    newToRow = range.Row1;
            }

            if (rngView.ExtendsToLeft(currView))
            {
                newToCol = range.Column1;
            }
            else if (rngView.ExtendsToRight(currView))
            {
                // Same search as for rows, measured against the view width.
                int rng2idx = range.Column2 - 1;
                int tmpIdx = range.Column2 - 1;
                PositionedColumn rng2 = sheetLayout.PositionedCols[rng2idx];
                while (tmpIdx >= 0 && rng2.EndPosition - sheetLayout.PositionedCols[tmpIdx].StartPosition <  deviceViewWidth)
                    tmpIdx--;

                newToCol = tmpIdx + 2;
                
                if (newToCol > range.Column1)
                    newToCol = range.Column1;
            }

            MatrixPos presentationModelOrigin = MatrixPos.Create(newToRow, newToCol);
            // The computed row and column become the viewport's new upper-left cell.
            sheetLayout.MoveModelViewport(presentationModelOrigin);
        }

        /// <summary>
        /// Steps one cell from pos in the given direction, then moves on to the nearest visible row
        /// or column that way. When the searched slice holds none, the plain neighbour is returned
        /// even if it is hidden. For any other direction value, pos comes back unchanged and
        /// nothing scrolls.
        /// </summary>
        public static MatrixPos GetNextVisiblePosInDirection(this ISheetLayout sheetLayout, MatrixPos pos, MatrixDirection direction)
        {
            var newPos = pos;
            
            MatrixRange visRange = sheetLayout.VisibleRange;
            bool scroll = false;

            switch (direction)
            {
                case MatrixDirection.Left:                    
                    MatrixPos loc = pos.ToLeft;
                    // The slice starts at the first visible column; reversed, its first visible
                    // entry at or before the target column is the nearest one to the left.
                    IList<PositionedColumn> cols = sheetLayout.PositionedCols.SubList(visRange.Cell1.Column - 1, loc.Column);
                    var newCol = cols.Reverse().Where(pc => pc.ColumnNumber <= loc.Column && pc.IsVisible).FirstOrDefault();
                    newPos = (newCol == null) ? loc : MatrixPos.Create(loc.Row, newCol.ColumnNumber);
                    // Scrolling happens only when the new position lies outside the visible range.
                    // It is skipped if shifting the range by one would make the range invalid.
                    scroll = !newPos.IsInRange(visRange);
                    visRange = visRange.Offset(0, -1);
                    scroll = scroll && !visRange.Invalid;
                    break;

                case MatrixDirection.Right:
                    MatrixPos roc = pos.ToRight;
                    // The slice starts at the target column itself, so its first visible entry at
                    // or after that column is the nearest one to the right.
                    IList<PositionedColumn> rcols = sheetLayout.PositionedCols.SubList(roc.Column - 1, visRange.NumCols);
                    var newRCol = rcols.Where(pc => pc.ColumnNumber >= roc.Column && pc.IsVisible).FirstOrDefault();
                    newPos = (newRCol == null) ? roc : MatrixPos.Create(roc.Row, newRCol.ColumnNumber);
                    scroll = !newPos.IsInRange(visRange);
                    visRange = visRange.Offset(0, 1);
                    scroll = scroll && !visRange.Invalid;
                    break;

                case MatrixDirection.Above:
                    MatrixPos aloc = pos.Above;
                    IList<PositionedRow> rows = sheetLayout.PositionedRows.SubList(visRange.Cell1.Row - 1, aloc.Row);
                    var newRow = rows.Reverse().Where(pr => pr.RowNumber <= aloc.Row && pr.IsVisible).FirstOrDefault();
                    newPos = (newRow == null) ? aloc : MatrixPos.Create(newRow.RowNumber, aloc.Column);
                    scroll = !newPos.IsInRange(visRange);
                    visRange = visRange.Offset(-1, 0);
                    scroll = scroll && !visRange.Invalid;
                    break;

                case MatrixDirection.Below:
                    MatrixPos dloc = pos.Below;
                    IList<PositionedRow> drows = sheetLayout.PositionedRows.SubList(dloc.Row - 1, visRange.NumRows);
                    var newDRow = drows.Where(pr => pr.RowNumber >= dloc.Row && pr.IsVisible).FirstOrDefault();
                    newPos = (newDRow == null) ? dloc : MatrixPos.Create(newDRow.RowNumber, dloc.Column);
                    scroll = !newPos.IsInRange(visRange);
                    visRange = visRange.Offset(1, 0);
                    scroll = scroll && !visRange.Invalid;
                    break;
            }

            if (scroll)
            {
                // The shifted range's upper-left cell becomes the viewport origin, so the move is
                // one row or column even if newPos lies further out.
                sheetLayout.MoveModelViewport(visRange.UpperLeftCell);
            }

            return newPos;
        }
    }
}
