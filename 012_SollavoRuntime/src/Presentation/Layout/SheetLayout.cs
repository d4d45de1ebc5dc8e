/*
 * Lays out a sheet presentation for display on top of MatrixViewLayout. A SheetDimensionAdapter
 * supplies row and column dimensions, and from these the class builds laid-out matrix cells,
 * positioned cells, borders and graphics for the current viewport. Matrix cells and positioned
 * cells are cached and built on first read, and ResetLayout marks both stale. Each view layout
 * change hands the viewport mapping to the border generator, resets the caches and points
 * MatrixCellPresentationChanges at changes for the new VisibleRange. Dimension changes are
 * forwarded as view changes, while borders and graphics are recomputed on every read.
 */
extern alias Interactive;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using Sollavo.Core.UniformId;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.UI.ViewModel;

namespace Sollavo.Runtime.Presentation.Layout
{
    // System.Interactive's Do over a sequence; imported here, nearer than Sollavo.dll's ForEach,
    // which its own ForEach would clash with at the same level.
    using static Interactive::System.Linq.EnumerableEx;

    public class SheetLayout : MatrixViewLayout, ISheetLayout
    {
        public SheetLayout(ISheetPresentation sheet, ICalcModelAdaptor calcModelAdaptor, IValueFormattingServices formattingServices, ISheetSectionCursorProvider sheetSectionCursorProvider, IRowColVisibilityResolver rowColVisibilityResolver)
        {
            Sheet = sheet;
            _calcModelAdaptor = calcModelAdaptor;
            _formattingServices = formattingServices;
            _matrixCellPresentationChanges = new DeferredSubscription<IMatrixCellPresentation>();
            _visibleMatrixCells = new LayedOutMatrixCellList(_calcModelAdaptor, _formattingServices);

            _rowColDimensions = new SheetDimensionAdapter(sheet, sheetSectionCursorProvider, calcModelAdaptor, rowColVisibilityResolver);
            // Dimension changes go through DimensionsChanged, which raises a view change instead
            // of touching the caches directly.
            _rowColDimensions.Changed.Subscribe(DimensionsChanged);
            SetSheetDefinition(_rowColDimensions);
            // InitializeView runs before the ViewLayoutChanged handler is attached, so any view
            // change it raises does not reach IntegratedSheetLayoutViewChanged; the border
            // generator takes its mapping at a later change.
            InitializeView();
            ViewLayoutChanged += IntegratedSheetLayoutViewChanged;
        }

        private static readonly ILog Log = Sollavo.Core.Diagnostics.LogFactory.GetCurrentClassLogger();

        private readonly IMatrixLayoutDimensions _rowColDimensions;
        private readonly ICalcModelAdaptor _calcModelAdaptor;
        private readonly IValueFormattingServices _formattingServices;

        /// <summary>
        /// Subscribers keep this one object; only its Inner source is swapped on each view layout
        /// change.
        /// </summary>
        private readonly DeferredSubscription<IMatrixCellPresentation> _matrixCellPresentationChanges;
        /// <summary>
        /// A single list is reused across rebuilds and refilled between StartUpdate and
        /// FinishUpdate.
        /// </summary>
        private readonly LayedOutMatrixCellList _visibleMatrixCells;
        /// <summary>
        /// Its ViewportMapping is set on each view layout change, and borders use whichever mapping
        /// was set last.
        /// </summary>
        private BorderGenerator _borderGenerator = new BorderGenerator();

        /// <summary>
        /// Null means stale; VisiblePositionedCells rebuilds it on the next read.
        /// </summary>
        private IList<LayedOutPositionedCell> _visiblePositionedCells;
        /// <summary>
        /// Starts true so that the first read of VisibleMatrixCells builds the list.
        /// </summary>
        private bool _visibleMatrixCellsUpdateNeeded = true;

        #region Implementation of ILayedOutCellResolver

        private IEnumerable<LayedOutMatrixCell> VisibleMatrixCells
        {
            get
            {
                // A rebuild happens only while the flag is set, so repeated reads between resets
                // return the same cells.
                if (_visibleMatrixCellsUpdateNeeded)
                {
                    GenerateVisibleMatrixCells();
                }
                return _visibleMatrixCells;
            }
        }
        private IEnumerable<LayedOutPositionedCell> VisiblePositionedCells
        {
            // ToList makes the layout and each UpdateBinding run once per rebuild rather than on
            // every enumeration.
            get { return _visiblePositionedCells ?? (_visiblePositionedCells = GetVisiblePositionedCells().ToList()); }
        }

        public IObservable<IMatrixCellPresentation> MatrixCellPresentationChanges
        {
            get { return _matrixCellPresentationChanges; }
        }

        public IEnumerable<IExpandedSection> ExpandedSections
        {
            get { return ((IHasExpandedSections)_rowColDimensions).ExpandedSections; }
        }

        public IExpandedSection GetExpandedSection(ViewPosId viewPos)
        {
            return ((IHasExpandedSections)_rowColDimensions).GetExpandedSection(viewPos);
        }

        public IExpandedSection GetExpandedSection(string sectionName)
        {
            return ((IHasExpandedSections)_rowColDimensions).GetExpandedSection(sectionName);
        }

        public IEnumerable<LayedOutCell> FindCellsByBoundId(IUniformId id)
        {
            // Reads _visibleMatrixCells directly, so it searches the last generated matrix cells
            // without triggering a rebuild. Positioned cells are read through the property and may
            // be built here.
            return VisiblePositionedCells.Concat<LayedOutCell>(_visibleMatrixCells)
                .Where(cell => id.Matches(cell.ResolvedBindingId));
        }

        #endregion

        /// <summary>
        /// Indicates whether cells that are hidden should/should not appear in the resulting collection of 
        /// LayedOutCell instances
        /// </summary>
        public bool ShowHiddenRowsAndColumns
        {
            get { return _rowColDimensions.ShowHiddenRowsAndColumns; }
            set { _rowColDimensions.ShowHiddenRowsAndColumns = value; }
        }

        /// <summary>
        /// Contains all of the presentation model elements that are used to determine the
        /// layout of the spreadsheet.
        /// </summary>
        public ISheetPresentation Sheet { get; set; }

        public IEnumerable<LayedOutCell> VisibleCells
        {
            // Reading this can trigger both rebuilds; matrix cells come first, then positioned
            // cells.
            get { return VisibleMatrixCells.Concat<LayedOutCell>(VisiblePositionedCells); }
        }

        public IEnumerable<LayedOutBorder> VisibleBorders
        {
            // Borders are computed fresh from the current matrix cells on every read, with no
            // cache.
            get { return _borderGenerator.GetBorders(VisibleMatrixCells); }
        }

        public IEnumerable<LayedOutGraphic> VisibleGraphics
        {
            get { return GetVisibleGraphicElements(); }
        }

        /// <summary>
        /// Maps the view position to its presentation model position and returns the first merged
        /// range containing it, shifted by the view-minus-model offset into view coordinates.
        /// Example: view (12,3) at model (2,3) inside merged rows 2 to 3, columns 3 to 4 gives
        /// offset (10,0), so the result is rows 12 to 13, columns 3 to 4. Outside any merged range,
        /// the result is the single cell at viewPos.
        /// </summary>
        public MatrixRange GetMergedRange(MatrixPos viewPos, out bool isMerged)
        {
            VisibleCellInfo elementHit = GetVisibleCellInfo(viewPos);

            MatrixPos presModelLoc = elementHit.PresentationModelPosition;
            foreach (MatrixRange mergedAreasItem in Sheet.MergedRanges)
            {
                if (mergedAreasItem.Contains(presModelLoc))
                {
                    isMerged = true;
                    return mergedAreasItem.Offset(viewPos.Row - presModelLoc.Row,
                                                  viewPos.Column - presModelLoc.Column);
                }
            }

            isMerged = false;
            return viewPos.AsRange();
        }

        public void DimensionsChanged(IMatrixLayoutDimensions dimensions)
        {
            OnViewChanged();
        }

        public ViewPosId GetViewPosIdFromPresentationPos(MatrixPos presentationModelPos, int recordNum = 0)
        {
            return _rowColDimensions.GetViewPosIdFromPresentationPos(presentationModelPos, recordNum);
        }

        /// <summary>
        /// Searches linearly for the first positioned row and column whose ids match; an id that is
        /// not found leaves that coordinate at 0.
        /// </summary>
        public MatrixPos ToViewMatrixPos(ViewPosId sheetElement)
        {
            int viewRowNum = 0;
            foreach (PositionedRow prItem in PositionedRows)
            {
                if (prItem.Id.Equals(sheetElement.RowPos))
                {
                    viewRowNum = prItem.RowNumber;
                    break;
                }
            }

            int viewColumnNum = 0;
            foreach (PositionedColumn pcItem in PositionedCols)
            {
                if (pcItem.Id.Equals(sheetElement.ColPos))
                {
                    viewColumnNum = pcItem.ColumnNumber;
                    break;
                }
            }
            return new MatrixPos(viewRowNum, viewColumnNum);
        }

        public IPositionedCellPresentation ToPositionedPos(ViewPosId sheetElement)
        {
            throw new NotImplementedException();
        }

        public bool IsViewPosVisible(ViewPosId sheetElement)
        {
            bool rowFound = false;
            // Only rows and columns inside VisibleRange are searched; its rows and columns count
            // from 1, the positioned lists from 0.
            for (int rowIndex = VisibleRange.Row1; rowIndex <= VisibleRange.Row2; ++rowIndex)
            {
                PositionedRow rowEntry = PositionedRows[rowIndex - 1];
                if (rowEntry.Id.Equals(sheetElement.RowPos))
                {
                    rowFound = true;
                    break;
                }
            }

            // A row outside the visible range ends the check before any column is searched.
            if (!rowFound)
                return false;

            for (int columnIndex = VisibleRange.Column1; columnIndex <= VisibleRange.Column2; ++columnIndex)
            {
                PositionedColumn columnEntry = PositionedCols[columnIndex - 1];
                if (columnEntry.Id.Equals(sheetElement.ColPos))
                {
                    return true;
                }
            }
            return false;
        }

        public IMatrixCellPresentation GetMatrixCellPresentationFromViewPos(MatrixPos viewPos)
        {
            // Goes from the view position through its ViewPosId to the presentation model position
            // used to look up the cell.
            ViewPosId viewPosId = GetViewPosId(viewPos);
            return Sheet.SpreadsheetCells.GetItem(viewPosId.PresentationModelPosition);
        }

        public IMatrixCellPresentation GetMatrixCellPresentationFromPresentationModelPos(MatrixPos presentationModelPos)
        {
            return Sheet.SpreadsheetCells.GetItem(presentationModelPos);
        }

        public LayedOutMatrixCell FindMatrixCellByKeyPos(ViewPosId keyPos)
        {
            // Reads the list as last generated, without checking whether it is stale.
            return _visibleMatrixCells.FindItem(keyPos);
        }

        /// <summary>
        /// Only flags the caches; nothing is rebuilt until VisibleMatrixCells or
        /// VisiblePositionedCells is next read.
        /// </summary>
        public void ResetLayout()
        {
            _visibleMatrixCellsUpdateNeeded = true;
            _visiblePositionedCells = null;
        }

        private void IntegratedSheetLayoutViewChanged(object sender, ViewLayoutChangedArgs e)
        {
            // Borders read after this point use the new viewport mapping.
            _borderGenerator.ViewportMapping = ViewportMapping;
            ResetLayout();

            // Cell change notifications are limited to the current VisibleRange and are
            // re-targeted on every view layout change.
            _matrixCellPresentationChanges.Inner = Sheet.MatrixCellChanges(new[] { VisibleRange });
        }

        /// <summary>
        /// A graphic counts as visible when its bounding rectangle intersects rect. For a line that
        /// rectangle is the box spanned by its two end points, for text it is Position, and for an
        /// image it is the box from TopLeft with Width and Height. Any other graphic type throws
        /// NotImplementedException, which surfaces while VisibleGraphics is being enumerated.
        /// </summary>
        private static bool IsGraphicVisible(IGraphic graphic, RectDimension rect)
        {
            switch (graphic.GraphicType)
            {
                case GraphicType.Line:
                    var line = graphic as ILineGraphic;
                    PointDimension pt1 = line.From;
                    PointDimension pt2 = line.To;
                    RectDimension ptBox = RectDimension.Create(pt1, pt2);
                    return rect.IntersectsWith(ptBox);
                case GraphicType.Text:
                    var textGraphic = graphic as ITextGraphic;
                    return rect.IntersectsWith(textGraphic.Position);
                case GraphicType.Image:
                    var imageGraphic = graphic as IImageGraphic;
                    var imageRect = new RectDimension(imageGraphic.TopLeft.X, imageGraphic.TopLeft.Y,
                                                      imageGraphic.Width, imageGraphic.Height);
                    var visible = rect.IntersectsWith(imageRect);
                    return visible;
                default:
                    throw new NotImplementedException();
            }
        }

        private IEnumerable<LayedOutGraphic> GetVisibleGraphicElements()
        {
            // The model viewport is passed through ToRect and ToDimensionedRect with the same
            // factor, 96, to get a dimensioned rectangle that can be compared with graphic
            // positions.
            RectDimension viewPortRect = ViewportMapping.ModelViewport.ToRect(96).ToDimensionedRect(96);
            var visibleGraphics = from graphic in Sheet.Graphics
                                      where IsGraphicVisible(graphic, viewPortRect)
                                      select graphic;

            var graphicLayout = new GraphicElementLayoutEngine(this);
            // The query is deferred, so each enumeration filters Sheet.Graphics again and lays out
            // every match anew.
            return visibleGraphics.Select(graphicLayout.GetLayout);
        }

        private IEnumerable<LayedOutPositionedCell> GetVisiblePositionedCells()
        {
            // Unlike graphics, positioned cells are tested against the device viewport rather than
            // the model viewport.
            var viewPortRect = ViewportMapping.DeviceViewport.ToRect().ToDimensionedRect(96);
            var visibleElements = from pc in Sheet.PositionedCells
                              where pc.Position.IntersectsWith(viewPortRect)
                              select pc;
            PositionedCellLayoutEngine poscells = new PositionedCellLayoutEngine(this, _calcModelAdaptor, _formattingServices);
            // Do calls UpdateBinding on each cell as it is enumerated; the ToList in
            // VisiblePositionedCells makes this happen once per rebuild.
            return visibleElements.Select(poscells.GetLayout).Do(cell => cell.UpdateBinding());
        }

        /// <summary>
        /// Returns null when pos has no visible cell info or when no presentation cell exists at
        /// its model position.
        /// </summary>
        public MatrixCellPresentationCellInfo GetMatrixCell(MatrixPos pos)
        {
            VisibleCellInfo viewPosElement = GetVisibleCellInfo(pos);
            if (viewPosElement == null)
                return null;

            IMatrixCellPresentation pc = Sheet.SpreadsheetCells.GetItem(viewPosElement.PresentationModelPosition);
            if (pc != null)
            {
                return new MatrixCellPresentationCellInfo(viewPosElement, pc);
            }

            return null;
        }

        private IEnumerable<MatrixCellPresentationCellInfo> GetMatrixCellsInRange(MatrixRange range)
        {
            return SelectVisiblePositionsInRange<MatrixCellPresentationCellInfo>(range, ToMatrixCellPresentationCellInfo);
        }

        private IEnumerable<MatrixCellPresentationCellInfo> GetMatrixCellsInRow(MatrixRange position)
        {
            // An invalid range means the whole visible range; otherwise it covers the rows of
            // position from its first column out to column 65536.
            return GetMatrixCellsInRange(position.Invalid ? VisibleRange : new MatrixRange(position.Row1, position.Column1, position.Row2, 65536));
        }

        private MatrixCellPresentationCellInfo ToMatrixCellPresentationCellInfo(PositionedRow row, PositionedColumn col)
        {
            // The presentation cell is looked up by the model indexes held in the row and column
            // ids, not by their view numbers; a position with no cell yields null.
            IMatrixCellPresentation pc = Sheet.SpreadsheetCells.GetItem(MatrixPos.Create(row.Id.Index, col.Id.Index));
            if (pc != null)
            {
                var viewPosElement = CreateVisibleCellInfo(row, col);
                return new MatrixCellPresentationCellInfo(viewPosElement, pc);
            }

            return null;
        }

        /// <summary>
        /// Order matters: rows are generated into the list between StartUpdate and FinishUpdate,
        /// clip regions and centers are computed on the finished list, and bindings are updated
        /// last. The flag is cleared only at the end, so a failure part way through leaves it set
        /// and the next read tries again.
        /// </summary>
        private void GenerateVisibleMatrixCells()
        {
            _visibleMatrixCells.StartUpdate();
            IEnumerable<MatrixCellPresentationCellInfo> matchedCells = GetMatrixCellsInRange(VisibleRange);
            RowLayoutEngine rowGenerator = new RowLayoutEngine(this, _calcModelAdaptor, matchedCells, VisibleRange,_formattingServices);
            rowGenerator.GenerateRows(VisibleRange.Row1, VisibleRange.Row2, _visibleMatrixCells);
            _visibleMatrixCells.FinishUpdate();
            RowLayoutEngine.SetClipRegions(_visibleMatrixCells, ViewportMapping);
            RowLayoutEngine.SetCenters(_visibleMatrixCells);
            _visibleMatrixCells.ForEach(cell => cell.UpdateBinding());

            _visibleMatrixCellsUpdateNeeded = false;
        }

        /// <summary>
        /// Runs the same steps as GenerateVisibleMatrixCells across all visible rows, but hands the
        /// row engine only the cells from the rows of cell1, from its first column onward. Clearing
        /// the flag stops the next VisibleMatrixCells read from replacing this result with a full
        /// rebuild.
        /// </summary>
        public void UpdateCellLayout(MatrixRange cell1)
        {
            _visibleMatrixCells.StartUpdate();
            IEnumerable<MatrixCellPresentationCellInfo> matchedCells = GetMatrixCellsInRow(cell1);
            RowLayoutEngine rowGenerator = new RowLayoutEngine(this, _calcModelAdaptor, matchedCells, VisibleRange, _formattingServices);
            rowGenerator.GenerateRows(VisibleRange.Row1, VisibleRange.Row2, _visibleMatrixCells);
            _visibleMatrixCells.FinishUpdate();
            RowLayoutEngine.SetClipRegions(_visibleMatrixCells, ViewportMapping);
            RowLayoutEngine.SetCenters(_visibleMatrixCells);
            _visibleMatrixCells.ForEach(cell => cell.UpdateBinding());
            _visibleMatrixCellsUpdateNeeded = false;
        }

        /// <summary>
        /// Searches all positioned cells and then all spreadsheet cells, visible or not, resolving
        /// each bound cell id through viewContext. It collects the UniformId of every cell whose
        /// bound element matches. Cells without a BoundCellId are skipped, and results keep the
        /// order found without removing duplicates.
        /// </summary>
        public IEnumerable<IUniformId> GetPresentationLocationsForElement(INavigableByUniformId viewContext,
                                                                          IUniformId element)
        {
            var results = new List<IUniformId>();
            foreach (IPositionedCellPresentation posCell in Sheet.PositionedCells)
            {
                if (posCell.BoundCellId != null)
                {
                    var cell = viewContext.ResolveId(posCell.BoundCellId);
                    if (cell.UniformId.Matches(element))
                    {
                        results.Add(posCell.UniformId);
                    }
                }
            }

            foreach (IMatrixCellPresentation posCell in Sheet.SpreadsheetCells.Items)
            {
                if (posCell.BoundCellId != null)
                {
                    var cell = viewContext.ResolveId(posCell.BoundCellId);
                    if (cell.UniformId.Matches(element))
                    {
                        results.Add(posCell.UniformId);
                    }
                }
            }

            return results;
        }

        public ViewPosId GetNextViewPosId(NextViewLocationFlags flags, ViewPosId priorLocation)
        {
            // Only StartLocation is handled: it returns the location of the first item in
            // SpreadsheetCells.Items with record number 0. Every other flag throws
            // ArgumentOutOfRangeException.
            switch (flags)
            {
                case NextViewLocationFlags.StartLocation:                    
                    var foundCell = Sheet.SpreadsheetCells.Items.FirstOrDefault();
                    ViewPosId firstLoc = GetViewPosIdFromPresentationPos(foundCell.CellPosition, 0);
                    return firstLoc;
                case NextViewLocationFlags.Forward:
                case NextViewLocationFlags.Up:
                case NextViewLocationFlags.Down:
                case NextViewLocationFlags.Left:
                case NextViewLocationFlags.Right:
                default:
                    throw new ArgumentOutOfRangeException("flags");
            }
        }

        /// <summary>
        /// Builds a layout with a new SheetSectionCursorProvider; rowColVisibilityResolver may be
        /// left null.
        /// </summary>
        public static ISheetLayout Create(ISheetPresentation sheetPresentation, ICalcModelAdaptor calcModelAdaptor,
                                          IValueFormattingServices formattingServices,
                                          IRowColVisibilityResolver rowColVisibilityResolver = null)
        {
            return new SheetLayout(sheetPresentation, calcModelAdaptor, formattingServices,
                                   SheetSectionCursorProvider.Create(), rowColVisibilityResolver);
        }

        public static ISheetLayout Create(ISheetViewDataSourceContext context)
        {
            // No visibility resolver is passed here, so the null default applies.
            return Create(context.SheetPresentation, context.CalcModelAdaptor, context.ValueFormattingServices);
        }

        /// <summary>
        /// These explicit ISheetLayout members expose the base layout's positioned lists and
        /// lookups under the interface.
        /// </summary>
        IList<PositionedColumn> ISheetLayout.PositionedCols
        {
            get { return PositionedCols; }
        }

        IList<PositionedRow> ISheetLayout.PositionedRows
        {
            get { return PositionedRows; }
        }

        #region Implementation of ISheetLayout

        ViewPosId ISheetLayout.GetViewPosId(MatrixPos a)
        {
            return GetViewPosId(a);
        }

        VisibleCellInfo ISheetLayout.GetVisibleCellInfo(MatrixPos a)
        {
            return GetVisibleCellInfo(a);
        }

        #endregion
    }
}
