/*
 * Lays out the cells of a sheet view row by row, reading a stream of visible cell infos and
 * writing one layout cell per visible cell or merged range into a destination keyed by view
 * position id. For each row, ScanLeft and ScanRight also lay out cells just outside the visible
 * columns whose text could flow into view. The enumerator, the current cell and the row-section
 * marker are shared by every GenerateRow call, so rows must be generated in ascending order within
 * one GenerateRows call. The static SetClipRegions then walks the finished cells by key row and
 * sizes each text rectangle so overflowing text stops at the next occupied cell or at the viewport
 * edge. SetCenters reads those text rectangles to set horizontal text centers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.Metadata;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Presentation.Layout
{
    public class RowLayoutEngine
    {
        /// <summary>
        /// Used only to resolve the effective bound element when checking whether a cell has
        /// contents.
        /// </summary>
        private readonly ICalcModelAdaptor _calcModelAdaptor;
        private readonly IValueFormattingServices _formattingServices;
        /// <summary>
        /// Supplies merged ranges, column count and lookups of cells outside the source stream,
        /// including off-screen columns.
        /// </summary>
        private readonly ISheetLayout _owner;
        /// <summary>
        /// Enumerated afresh by each GenerateRows call; the loops assume cells come ordered by row
        /// and then column, and cells of rows already passed are skipped.
        /// </summary>
        private readonly IEnumerable<MatrixCellPresentationCellInfo> _source;
        /// <summary>
        /// Column1 and Column2 bound the visible columns; cells outside them are laid out only when
        /// their text may reach into view.
        /// </summary>
        private readonly MatrixRange _visibleRange;
        /// <summary>
        /// Meaningful only while _sourceHasCurrent is true; once the stream ends it keeps the last
        /// cell read.
        /// </summary>
        private MatrixCellPresentationCellInfo _current;
        /// <summary>
        /// Initialize sets this to -1, so the first row generated differs from it for any
        /// non-negative section number and counts as a new section.
        /// </summary>
        private int _currentRowSection;
        private bool _isNewRowSection;
        private IEnumerator<MatrixCellPresentationCellInfo> _sourceEnum;
        private bool _sourceHasCurrent;

        public RowLayoutEngine(ISheetLayout owner, ICalcModelAdaptor calcModelAdaptor,
                               IEnumerable<MatrixCellPresentationCellInfo> source, MatrixRange visibleRange,
                               IValueFormattingServices formattingServices)
        {
            _owner = owner;
            _formattingServices = formattingServices;
            _calcModelAdaptor = calcModelAdaptor;
            _source = source;
            _visibleRange = visibleRange;
        }

        /// <summary>
        /// Advances the shared cursor and keeps _sourceHasCurrent in step, so callers test the flag
        /// rather than the return value.
        /// </summary>
        private bool MoveNext()
        {
            bool hasMore = _sourceEnum.MoveNext();
            _sourceHasCurrent = hasMore;
            if (hasMore)
            {
                _current = _sourceEnum.Current;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Must run before the first GenerateRow, because that method reads _sourceEnum and
        /// _current; it primes the cursor on the first cell.
        /// </summary>
        private void Initialize()
        {
            _sourceEnum = _source.GetEnumerator();
            MoveNext();
            _currentRowSection = -1;
            _isNewRowSection = true;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is text present OR (a bound element
        /// exists AND its value is not empty); a cell with null text and no bound element has no
        /// contents.
        /// </summary>
        private static bool HasContents(LayedOutMatrixCell cell)
        {
            var formattedText = cell.FormattedText;
            bool textPresent = (formattedText != null) && (formattedText.Text != null);
            return textPresent || cell.BoundElement != null && !cell.BoundElement.Value.IsEmpty;
        }

        /// <summary>
        /// Asks the calc model directly instead of relying on formatted text, so it works for cells
        /// that have not been laid out; the record number of the layout id serves as the stream id.
        /// </summary>
        private bool HasContents(MatrixCellPresentationCellInfo cpi)
        {
            int streamId = cpi.Layout.Id.RecordNum;

            bool hasMore;
            IRuntimeElement boundElement = _calcModelAdaptor.ResolveEffectiveElement(
                cpi.Presentation.BoundCellId, streamId,
                out hasMore);
            return boundElement != null && !boundElement.Value.IsEmpty;
        }

        /// <summary>
        /// Merged cells count as occupied even when empty, since they block text from flowing
        /// across them.
        /// </summary>
        private bool IsMergedOrHasContents(MatrixCellPresentationCellInfo cpi)
        {
            return cpi.Presentation.IsMerged ||
                   HasContents(cpi);
        }

        /// <summary>
        /// Merged ranges are held in presentation coordinates, so the first range containing
        /// presentationPos is shifted by the view-minus-presentation offset; for example
        /// presentation (5,2) shown at view (12,2) turns rows 5-6 into rows 12-13 with columns
        /// unchanged. Returns InvalidRange when no range matches.
        /// </summary>
        private MatrixRange GetMergedRange(MatrixPos viewPos, MatrixPos presentationPos)
        {
            foreach (MatrixRange mergedRange in _owner.Sheet.MergedRanges)
            {
                if (mergedRange.Contains(presentationPos))
                {
                    return mergedRange.Offset(viewPos.Row - presentationPos.Row, viewPos.Column - presentationPos.Column);
                }
            }
            return MatrixRange.InvalidRange;
        }


        /// <summary>
        /// The text counts as numeric only if double.TryParse accepts it under the current culture,
        /// so "12.5" qualifies and "12 kg" does not.
        /// </summary>
        private static bool HasNumericContent(IMatrixCellPresentation cell)
        {
            IFormattedText formattedText = cell.GetFormattedText(false);
            if (formattedText == null)
            {
                return false;
            }
            double number;
            return double.TryParse(formattedText.Text, out number);
        }

        /// <summary>
        /// General alignment counts as right-aligned only for numeric text; any alignment value not
        /// listed throws.
        /// </summary>
        private static bool IsRightAligned(IMatrixCellPresentation cell)
        {
            switch (cell.CellFormat.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                case HorizontalAlignment.Center:
                case HorizontalAlignment.CenterAcrossCells:
                    return false;
                case HorizontalAlignment.General:
                    return HasNumericContent(cell);
                case HorizontalAlignment.Right:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// Row bounds are inclusive, and Initialize restarts the stream each call, so the same
        /// engine can lay out several row ranges one after another.
        /// </summary>
        public void GenerateRows(int firstRow, int lastRow, IWrinkle<LayedOutMatrixCell, ViewPosId> dest)
        {
            Initialize();
            for (int r = firstRow; r <= lastRow; r++)
            {
                GenerateRow(r, dest);
            }
        }

        /// <summary>
        /// Skips source cells of earlier rows; if the stream is exhausted, this row and every later
        /// row of the call get no cells and no left or right scans.
        /// </summary>
        private void GenerateRow(int r, IWrinkle<LayedOutMatrixCell, ViewPosId> dest)
        {
            while (_sourceHasCurrent && _current.Layout.ViewPosition.Row < r)
            {
                MoveNext();
            }
            if (!_sourceHasCurrent)
            {
                return;
            }
            // A change of row section forces merged ranges to be laid out on this row even if
            // their top row lies above it.
            if (_currentRowSection != _current.Layout.Id.RowPos.Section)
            {
                _currentRowSection = _current.Layout.Id.RowPos.Section;
                _isNewRowSection = true;
            }
            else
            {
                _isNewRowSection = false;
            }
            // Runs before the visible cells of the row are consumed, because it tests whether the
            // next source cell sits in the first visible column.
            ScanLeft(r, dest);

            // The state below carries from one cell of the row to the next: the merged range being
            // crossed, the last layout cell made and whether a center-across-cells run is open.
            bool inMerged = false;
            MatrixRange mergedRange = MatrixRange.InvalidRange;
            LayedOutMatrixCell cellInfo = null;
            bool inCenterAcrossCells = false;

            // Cells past Column2 are still read while a center-across-cells run continues, so text
            // centered across cells that extend beyond the visible edge spans all of them.
            while (_sourceHasCurrent && _current.Layout.ViewPosition.Row == r &&
                   (_current.Layout.ViewPosition.Column <= _visibleRange.Column2 || inCenterAcrossCells))
            {
                IMatrixCellPresentation cellPres = _current.Presentation;
                bool skip = false;
                // Later cells inside the merged range already laid out produce no layout cell of
                // their own.
                if (inMerged)
                {
                    if (mergedRange.Contains(_current.Layout.ViewPosition))
                    {
                        skip = true;
                    }
                    else
                    {
                        inMerged = false;
                    }
                }
                // The first cell after a run ends is skipped when it lies past Column2, since it
                // was read only because of the run; the loop then stops at the next cell beyond
                // the edge.
                if (inCenterAcrossCells && cellPres.CellFormat.HorizontalAlignment != HorizontalAlignment.CenterAcrossCells)
                {
                    inCenterAcrossCells = false;
                    if (_current.Layout.ViewPosition.Column > _visibleRange.Column2)
                    {
                        skip = true;
                    }
                }
                if (!skip)
                {
                    if (cellPres.IsMerged)
                    {
                        mergedRange = GetMergedRange(_current.Layout.ViewPosition, _current.Presentation.CellPosition);
                        inMerged = true;

                        // Only the row where the merged range starts, or the first row of a
                        // section, creates the merged layout cell, so a range spanning several
                        // rows yields it once.
                        if (_isNewRowSection || mergedRange.Row1 == r)
                        {
                            if (_current.Layout.ViewPosition == mergedRange.Cell1)
                            {
                                cellInfo = ToLayoutCell(_current, r, mergedRange, dest);
                            }
                            else
                            {
                                // When the current position is not the range's top-left cell, the
                                // layout is built from that top-left cell, but only if both lie in
                                // the same block per InSameBlock.
                                MatrixCellPresentationCellInfo first = _owner.GetMatrixCell(mergedRange.Cell1);
                                if (first.Layout.Id.InSameBlock(_current.Layout.Id))
                                {
                                    cellInfo = ToLayoutCell(first, r, mergedRange, dest);
                                }
                            }
                        }
                    }
                    else
                    {
                        cellInfo = ToLayoutCell(_current, r, _current.Layout.ViewPosition.AsRange(), dest);
                    }
                    inCenterAcrossCells = cellPres.CellFormat.HorizontalAlignment == HorizontalAlignment.CenterAcrossCells;
                }
                // Same advance as MoveNext, written inline.
                _sourceHasCurrent = _sourceEnum.MoveNext();
                if (_sourceHasCurrent)
                {
                    _current = _sourceEnum.Current;
                }
            }

            // Right-hand overflow is looked for unless the last layout cell already reaches the
            // right visible edge and would block text flowing in from the right.
            bool scanRight = true;
            if (cellInfo != null)
            {
                LayedOutMatrixCell cell = cellInfo;
                if (inMerged && mergedRange.Contains(cellInfo.KeyPosition.PresentationModelPosition))
                {
                    // A merged range that reaches or passes Column2 covers the edge, so nothing
                    // beyond it can show through.
                    if (mergedRange.Column2 >= _visibleRange.Column2)
                    {
                        scanRight = false;
                    }
                }
                else
                {
                    MatrixRange range = cellInfo.Range;
                    // A non-merged edge cell blocks only if it has contents and is not part of a
                    // center-across-cells run, which may keep spreading.
                    if (range.Column2 >= _visibleRange.Column2 && HasContents(cell) &&
                        cell.CellPresentation.CellFormat.HorizontalAlignment != HorizontalAlignment.CenterAcrossCells)
                    {
                        scanRight = false;
                    }
                }
            }

            if (scanRight)
            {
                ScanRight(r, dest);
            }
        }

        /// <summary>
        /// Only cells with text get centers; merged and center-across-cells text centers on its
        /// text rectangle, which may span several columns, while other text centers on its own cell
        /// bounds.
        /// </summary>
        public static void SetCenters(IEnumerable<LayedOutMatrixCell> cells)
        {
            foreach(LayedOutMatrixCell cell in cells.Where(c => c.HasText))
            {
                if(cell.IsMerged)
                {
                    cell.TextHorizontalCenter = cell.TextRect.HorizontalCenter();
                    cell.ModelTextHorizontalCenter = cell.ModelTextRect.HorizontalCenter();                    
                }
                else if (cell.HorizontalAlignment == HorizontalAlignment.CenterAcrossCells)
                {
                    cell.TextHorizontalCenter = cell.TextRect.HorizontalCenter();
                    cell.ModelTextHorizontalCenter = cell.ModelTextRect.HorizontalCenter();
                }
                else
                {
                    cell.TextHorizontalCenter = cell.ScreenLocation.HorizontalCenter();
                    cell.ModelTextHorizontalCenter = cell.ModelDimensions.HorizontalCenter();
                }
            }
        }

        /// <summary>
        /// Ends the previous open cell's overflow at the left edge of current; with
        /// lastOpen.TextRect.Left 100 and current.ScreenLocation.Left 250 the screen width becomes
        /// 150. A center-across-cells or word-wrapped open cell keeps its width, since it is
        /// already sized or does not overflow. Then clears the run flag and opens current if
        /// setAsOpen.
        /// </summary>
        private static void CloseLastOpen(ref LayedOutMatrixCell lastOpen, ref bool inCenterAcrossCells,
                                          LayedOutMatrixCell current, bool setAsOpen)
        {
            if (lastOpen != null)
            {
                lastOpen.ModelTextRect = new RectDimension
                {
                    Left = lastOpen.ModelTextRect.Left,
                    Top = lastOpen.ModelDimensions.Top,
                    Width = (inCenterAcrossCells || lastOpen.WordWrap)
                                ? lastOpen.ModelTextRect.Width
                                : current.ModelDimensions.Left -
                                    lastOpen.ModelTextRect.Left,
                    Height = lastOpen.ModelDimensions.Height
                };
                lastOpen.TextRect = new RectInt
                {
                    Left = lastOpen.TextRect.Left,
                    Top = lastOpen.ScreenLocation.Top,
                    Width = (inCenterAcrossCells || lastOpen.WordWrap)
                                                ? lastOpen.TextRect.Width
                                                : current.ScreenLocation.Left - lastOpen.TextRect.Left,
                    Height = lastOpen.ScreenLocation.Height
                };
            }
            inCenterAcrossCells = false;
            lastOpen = setAsOpen ? current : null;
        }
        /// <summary>
        /// Expects cells ordered by KeyRow and left to right within a row; each row resets its
        /// state and ends with FinishRow. Left, Center and center-across-cells text stay open so
        /// their text can spill right over empty cells; Right text and merged cells close the row's
        /// open cell.
        /// </summary>
        public static void SetClipRegions(IEnumerable<LayedOutMatrixCell> cells, IViewportMapping viewportMapping)
        {
            IEnumerator<LayedOutMatrixCell> enumerator = cells.GetEnumerator();
            if (!enumerator.MoveNext())
            {
                return;
            }
            LayedOutMatrixCell lastOpen = null;
            bool inCenterAcrossCells = false;
            while (true)
            {
                LayedOutMatrixCell cell = enumerator.Current;
                // right and leftInt track where the previous text or merged cell ended, starting
                // at zero for each row, so centered and right-aligned text may extend leftward
                // over the empty cells before it.
                int row = cell.KeyRow;
                Dimension right = Dimension.Zero;
                int leftInt = 0;
                lastOpen = null;
                inCenterAcrossCells = false;
                bool startsNewRow = false;
                do
                {
                    LayedOutMatrixCell current = enumerator.Current;
                    // The first cell of the next row stays current without advancing, so the outer
                    // loop picks it up as the start of that row.
                    if (current.KeyRow > row)
                    {
                        FinishRow(lastOpen, inCenterAcrossCells, viewportMapping);
                        startsNewRow = true;
                        break;
                    }
                    if (current.IsMerged)
                    {
                        // A merged cell closes any open text at its left edge, never stays open
                        // itself, and centers its text in its own bounds.
                        CloseLastOpen(ref lastOpen, ref inCenterAcrossCells, current, setAsOpen: false);
                        current.TextRect = current.ScreenLocation;
                        current.ModelTextRect = current.ModelDimensions;
                        // Screen centers use integer division, so a width of 101 from left 100
                        // gives center 150.
                        current.TextHorizontalCenter = current.ScreenLocation.Left + (current.ScreenLocation.Width/2);
                        current.ModelTextHorizontalCenter = current.ModelDimensions.Left + (current.ModelDimensions.Width/2);
                        right = current.ModelDimensions.Right();
                        // The screen Right() is treated as the last pixel of the cell, so the next
                        // free pixel is one past it; model coordinates take Right() as is.
                        leftInt = current.ScreenLocation.Right()+1;
                        // In a do-while, continue goes straight to the MoveNext condition, so the
                        // next cell is read.
                        continue;
                    }
                    bool hasText = current.HasText;
                    if (hasText)
                    {
                        switch (current.HorizontalAlignment)
                        {
                            case HorizontalAlignment.Left:
                                current.TextRect = current.ScreenLocation;
                                current.ModelTextRect = current.ModelDimensions;
                                right = current.ModelDimensions.Right();
                                leftInt = current.ScreenLocation.Right()+1;
                                CloseLastOpen(ref lastOpen, ref inCenterAcrossCells, current, setAsOpen: true);
                                break;
                            case HorizontalAlignment.Center:
                                // Centered text may start as far left as leftInt, the pixel after
                                // the previous text cell, so it can overflow to both sides.
                                current.TextRect = current.ScreenLocation.WithLeft(leftInt);
                                current.ModelTextRect = current.ModelDimensions.WithLeft(right);
                                right = current.ModelDimensions.Right();
                                leftInt = current.ScreenLocation.Right()+1;
                                CloseLastOpen(ref lastOpen, ref inCenterAcrossCells, current, setAsOpen: true);
                                break;
                            // Right text can grow leftward to leftInt but is not left open,
                            // because it does not flow to the right.
                            case HorizontalAlignment.Right:
                                current.TextRect = current.ScreenLocation.WithLeft(leftInt);
                                current.ModelTextRect = current.ModelDimensions.WithLeft(right);
                                right = current.ModelDimensions.Right();
                                leftInt = current.ScreenLocation.Right()+1;
                                CloseLastOpen(ref lastOpen, ref inCenterAcrossCells, current, setAsOpen: false);
                                break;
                            // inCenterAcrossCells is set after CloseLastOpen, which clears it, so
                            // the run starting at this cell stays active.
                            case HorizontalAlignment.CenterAcrossCells:
                                current.TextRect = current.ScreenLocation;
                                current.ModelTextRect = current.ModelDimensions;
                                right = current.ModelDimensions.Right();
                                leftInt = current.ScreenLocation.Right()+1;
                                CloseLastOpen(ref lastOpen, ref inCenterAcrossCells, current, setAsOpen: true);
                                inCenterAcrossCells = true;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        continue;
                    }
                    // Empty cells outside a run are passed over, leaving lastOpen open so its text
                    // can spill across them.
                    if (inCenterAcrossCells)
                    {
                        // An empty cell in the run widens the open text to this cell's right edge;
                        // screen width adds 1 because Right() is inclusive, so left 100 and right
                        // 299 give 200.
                        if (current.CellPresentation.CellFormat.HorizontalAlignment == HorizontalAlignment.CenterAcrossCells)
                        {
                            lastOpen.ModelTextRect = new RectDimension
                                                         {
                                                             Left = lastOpen.ModelTextRect.Left,
                                                             Top = lastOpen.ModelDimensions.Top,
                                                             Width = current.ModelDimensions.Right() -
                                                                     lastOpen.ModelTextRect.Left,
                                                             Height = lastOpen.ModelDimensions.Height
                                                         };
                            lastOpen.TextRect = new RectInt
                                                    {
                                                        Left = lastOpen.TextRect.Left,
                                                        Top = lastOpen.ScreenLocation.Top,
                                                        Width = current.ScreenLocation.Right() - lastOpen.TextRect.Left + 1,
                                                        Height = lastOpen.ScreenLocation.Height
                                                    };
                        }
                        else
                        {
                            // An empty cell with another alignment ends the run; CloseLastOpen
                            // leaves the run's width unchanged because the flag is still true when
                            // it is called.
                            current.TextRect = current.ScreenLocation;
                            current.ModelTextRect = current.ModelDimensions;
                            right = current.ModelDimensions.Right();
                            leftInt = current.ScreenLocation.Right()+1;
                            CloseLastOpen(ref lastOpen, ref inCenterAcrossCells, current, setAsOpen: false);
                            inCenterAcrossCells = false;
                        }
                    }
                } while (enumerator.MoveNext());
                // The loop exits without a new row only when the enumerator is exhausted, and the
                // last row is then finished below.
                if (!startsNewRow)
                {
                    break;
                }
            }

            FinishRow(lastOpen, inCenterAcrossCells, viewportMapping);
        }

        /// <summary>
        /// Text still open at the end of a row may extend to the viewport's right edge unless it
        /// wraps; a center-across-cells run keeps the width already set.
        /// </summary>
        private static void FinishRow(LayedOutMatrixCell lastOpen, bool inCenterAcrossCells, IViewportMapping viewportMapping)
        {
            if (lastOpen == null)
            {
                return;
            }
            if (!inCenterAcrossCells)
            {
                lastOpen.ModelTextRect = new RectDimension
                {
                    Left = lastOpen.ModelTextRect.Left,
                    Top = lastOpen.ModelDimensions.Top,
                    Width = lastOpen.WordWrap
                                ? lastOpen.ModelTextRect.Width
                                : viewportMapping.ModelViewport.Right() - lastOpen.ModelTextRect.Left,
                    Height = lastOpen.ModelDimensions.Height
                };
                lastOpen.TextRect = new RectInt
                {
                    Left = lastOpen.TextRect.Left,
                    Top = lastOpen.ScreenLocation.Top,
                    Width = lastOpen.WordWrap
                                                ? lastOpen.TextRect.Width
                                                : viewportMapping.DeviceViewport.Right() - lastOpen.TextRect.Left,
                    Height = lastOpen.ScreenLocation.Height
                };
            }
        }

        /// <summary>
        /// Single cells are filled from the cell info here, while ranges delegate to
        /// GetMergedCellLayout; the presentation must be set first because the alignment, wrap and
        /// OCR values below are resolved from it.
        /// </summary>
        private LayedOutMatrixCell ToLayoutCell(MatrixCellPresentationCellInfo cellInfo, int keyRow, MatrixRange range,
                                                IWrinkle<LayedOutMatrixCell, ViewPosId> dest)
        {
            LayedOutMatrixCell layoutCell;
            if (range.IsSingleCell)
            {
                // The layout item is fetched by the cell's layout id, so a cell laid out again in
                // a later row updates the same entry.
                layoutCell = dest.GetOrCreateItem(cellInfo.Layout.Id);
                layoutCell.RecordNumber = cellInfo.Layout.Id.RecordNum;
                layoutCell.KeyRow = keyRow;
                layoutCell.Range = range;
                layoutCell.CellPresentation = cellInfo.Presentation;
                layoutCell.ModelDimensions = cellInfo.Layout.ModelDimensions;
                // The text rectangle starts equal to the cell; SetClipRegions widens or trims it
                // later.
                layoutCell.ModelTextRect = layoutCell.ModelDimensions;
                layoutCell.ScreenLocation = cellInfo.Layout.ScreenLocation;
                layoutCell.IsMerged = false;
            }
            else
            {
                layoutCell = GetMergedCellLayout(cellInfo, keyRow, range, dest);
            }
            layoutCell.VerticalAlignment = layoutCell.CellPresentation.VerticalAlignmentResolve();
            layoutCell.WordWrap = layoutCell.CellPresentation.WordWrapResolve();
            layoutCell.OcrAlignment = layoutCell.CellPresentation.OcrAlignmentResolve();
            layoutCell.UpdateBinding();
            layoutCell.UpdateFormattedText();
            return layoutCell;
        }

        /// <summary>
        /// Builds bounds running from the top-left of range.Cell1 to the bottom-right of
        /// range.Cell2, asking the owner only for corners that cellInfo is not. Screen sizes add 1
        /// because Right() and Bottom() are inclusive: left 100, top 20, right 299, bottom 59 give
        /// 200 by 40. Content and format come from the top-left cell's presentation.
        /// </summary>
        private LayedOutMatrixCell GetMergedCellLayout(MatrixCellPresentationCellInfo cellInfo, int keyRow,
                                                       MatrixRange range, IWrinkle<LayedOutMatrixCell, ViewPosId> dest)
        {

            VisibleCellInfo first;
            VisibleCellInfo second;
            if (range.Cell1 == cellInfo.Layout.ViewPosition)
            {
                first = cellInfo.Layout;
                second = _owner.GetVisibleCellInfo(range.Cell2);
            }
            else if (range.Cell2 == cellInfo.Layout.ViewPosition)
            {
                first = _owner.GetVisibleCellInfo(range.Cell1);
                second = cellInfo.Layout;
            }
            else
            {
                first = _owner.GetVisibleCellInfo(range.Cell1);
                second = _owner.GetVisibleCellInfo(range.Cell2);
            }
            RectInt screenLoc;
            {
                var left = first.ScreenLocation.Left;
                var top = first.ScreenLocation.Top;
                screenLoc = new RectInt { Left = left, Top = top, Width = second.ScreenLocation.Right() - left + 1, Height = second.ScreenLocation.Bottom() - top + 1 };
            }

            RectDimension modelDimensions;
            {
                Dimension left = first.ModelDimensions.Left;
                Dimension top = first.ModelDimensions.Top;
                modelDimensions = new RectDimension { Left = left, Top = top, Width = second.ModelDimensions.Right() - left, Height = second.ModelDimensions.Bottom() - top };
            }
            var entPres = cellInfo.Presentation;
            if (cellInfo.Layout.ViewPosition != range.Cell1)
            {
                entPres = _owner.GetMatrixCellPresentationFromViewPos(range.Cell1);
            }
            var layoutCell = dest.GetOrCreateItem(cellInfo.Layout.Id);
            layoutCell.RecordNumber = cellInfo.Layout.Id.RecordNum;
            layoutCell.KeyRow = keyRow;
            layoutCell.Range = range;
            layoutCell.CellPresentation = entPres;
            layoutCell.ModelDimensions = modelDimensions;
            layoutCell.ModelTextRect = modelDimensions;
            layoutCell.ScreenLocation = screenLoc;
            // Copied from the top-left presentation rather than assumed true.
            layoutCell.IsMerged = entPres.IsMerged;
            return layoutCell;
        }

        /// <summary>
        /// Moves pos to the next cell to the right that has matrix data, staying within the
        /// sheet's columns. On success pos is updated; otherwise pos stays unchanged.
        /// </summary>
        private bool TryGetNextMatrixCellToRight(ref MatrixPos pos, out MatrixCellPresentationCellInfo cell)
        {
            MatrixPos toRight = pos.ToRight;
            // Columns count from 1 here, so the last valid column equals PositionedCols.Count.
            while (toRight.Column <= _owner.PositionedCols.Count)
            {
                MatrixCellPresentationCellInfo cpi = _owner.GetMatrixCell(toRight);
                if (cpi != null)
                {
                    cell = cpi;
                    pos = toRight;
                    return true;
                }
                toRight = toRight.ToRight;
            }
            cell = null;
            return false;
        }

        /// <summary>
        /// Looks right of the visible edge for the nearest cell with contents; only explicitly
        /// right-aligned text there can flow left into view, so a merged cell or any other
        /// alignment ends the scan. When one is found, every cell from just past Column2 up to and
        /// including it is laid out, since that text may cover them.
        /// </summary>
        private void ScanRight(int r, IWrinkle<LayedOutMatrixCell, ViewPosId> dest)
        {
            bool foundLeftAligned = false;
            var pos = new MatrixPos(r, _visibleRange.Column2);
            MatrixCellPresentationCellInfo cpi;
            while (TryGetNextMatrixCellToRight(ref pos, out cpi))
            {
                IMatrixCellPresentation pres = cpi.Presentation;
                if (pres != null)
                {
                    if (pres.IsMerged)
                    {
                        return;
                    }
                    if (HasContents(cpi))
                    {
                        if (pres.CellFormat.HorizontalAlignment != HorizontalAlignment.Right)
                        {
                            return;
                        }
                        foundLeftAligned = true;
                        break;
                    }
                }
            }

            if (foundLeftAligned)
            {
                var pos2 = new MatrixPos(r, _visibleRange.Column2);
                // pos holds the found cell, so the loop stops after laying it out; cells without a
                // presentation in between are passed over.
                while (pos2 < pos && TryGetNextMatrixCellToRight(ref pos2, out cpi))
                {
                    if (cpi.Presentation != null)
                    {
                        ToLayoutCell(cpi, pos2.Row, pos2.AsRange(), dest);
                    }
                }
            }
        }

        /// <summary>
        /// Looks left of the visible edge for text that can flow right into view; none can if the
        /// next source cell sits in the first visible column and is merged or has contents.
        /// </summary>
        private void ScanLeft(int r, IWrinkle<LayedOutMatrixCell, ViewPosId> dest)
        {
            bool doScanLeft = true;
            if (_sourceHasCurrent)
            {
                if (_current.Layout.ViewPosition.Column == _visibleRange.Column1)
                {
                    if (IsMergedOrHasContents(_current))
                    {
                        doScanLeft = false;
                    }
                }
            }
            if (!doScanLeft)
            {
                return;
            }
            var pos = new MatrixPos(r, _visibleRange.Column1);
            // Walks left to the nearest cell with contents; a merged cell or right-aligned text
            // (General counts when numeric) cannot reach the visible area, so nothing is laid out.
            // If nothing is found, pos ends at column 1.
            while (pos.Column > 1)
            {
                pos = pos.ToLeft;
                MatrixCellPresentationCellInfo cpi = _owner.GetMatrixCell(pos);
                if (cpi != null && cpi.Presentation != null)
                {
                    IMatrixCellPresentation pres = cpi.Presentation;
                    if (pres.IsMerged)
                    {
                        return;
                    }
                    if (HasContents(cpi))
                    {
                        if (IsRightAligned(pres))
                        {
                            return;
                        }
                        break;
                    }
                }
            }
            // Lays out each cell from the found position rightward until pos enters the visible
            // range, so the overflowing cell and any it covers get layout cells.
            while (!_visibleRange.Contains(pos))
            {
                MatrixCellPresentationCellInfo cpi = _owner.GetMatrixCell(pos);
                if (cpi != null && cpi.Presentation != null)
                {
                    ToLayoutCell(cpi, pos.Row, pos.AsRange(), dest);
                }
                pos = pos.ToRight;
            }
        }
    }
}
