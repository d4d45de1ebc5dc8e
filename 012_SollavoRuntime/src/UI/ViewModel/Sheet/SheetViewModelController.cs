/*
 * Connects the calculation model, the sheet layout and the view model target. The constructor
 * builds a SheetLayout and a row/column visibility resolver, then subscribes to cell value
 * changes, cell presentation changes, recalculation completion and row/column redraw requests. A
 * changed value updates only the laid-out cells bound to that cell's id, while a presentation
 * change clears cached text metrics and rebuilds the whole view. After a recalculation the sheet
 * is redrawn only if a row/column action flagged it since the previous recalculation. Refresh
 * rebuilds every visible element and makes the cell observable watch exactly the ids bound to
 * visible cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class SheetViewModelController : ILayedOutCellResolver, IDisposable
    {
        #region Fields

        /// <summary>
        /// Static, so one logger is shared by all controllers.
        /// </summary>
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        private readonly ISheetViewModelTarget _viewModel;
        private readonly ICalcModelAdaptor _calcModelAdaptor;
        private readonly ISheetPresentation _sheetPresentation;
        private readonly TextLayoutEngine _textLayoutEngine;
        private readonly ICellObservable<ICellBase> _cellObservable;
        private readonly IDisposable _cellObservableSubscription;
        private readonly IDisposable _matrixCellPresentationSubscription;

        private readonly ISheetSectionCursorProvider _sheetSectionCursorProvider;

        private readonly IDisposable _recalculatedSubscription;

        private readonly IRowColVisibilityResolver _rowColVisibilityResolver;
        private readonly IDisposable _rowColActionRedrawSubscription;

        private readonly SheetLayout _sheetLayout;

        #endregion

        #region Ctors

        public SheetViewModelController(
            ISheetViewModelTarget viewModel,
            ITextMetricCalculator textMetricCalculator,
            ICalcModelAdaptor calcModelAdaptor,
            ISheetPresentation sheetPresentation,
            IViewportMapping viewportMapping,
            IValueFormattingServices formattingServices, 
            ISheetSectionCursorProvider sheetSectionCursorProvider
        )
        {
            _viewModel = viewModel;
            _calcModelAdaptor = calcModelAdaptor;
            _sheetPresentation = sheetPresentation;
            _textLayoutEngine = new TextLayoutEngine(textMetricCalculator);
            _sheetSectionCursorProvider = sheetSectionCursorProvider;

            // The resolver is given this controller as its laid-out cell resolver, and it is built
            // first because SheetLayout takes it as an argument.
            _rowColVisibilityResolver = new RowColVisibilityResolver(sheetPresentation, calcModelAdaptor, this);
            _rowColActionRedrawSubscription = _rowColVisibilityResolver.RedrawRequired.Subscribe(RowColActionRequiresRedraw);
            
            _sheetLayout = new SheetLayout(sheetPresentation, calcModelAdaptor, formattingServices, _sheetSectionCursorProvider, _rowColVisibilityResolver);
            _sheetLayout.SetViewportMapping(viewportMapping);
            // The handler is attached after SetViewportMapping, so any layout change raised while
            // the mapping is first set does not reach OnViewLayoutChanged.
            _sheetLayout.ViewLayoutChanged += OnViewLayoutChanged;

            // This SheetViewModelController is the one monitoring recalculations.
            _cellObservable = calcModelAdaptor.CreateCellObservable();
            // Nothing is watched yet; Refresh supplies the ids through StartWatching.
            _cellObservableSubscription = _cellObservable.Subscribe(CellValueUpdated);

            _matrixCellPresentationSubscription = _sheetLayout.MatrixCellPresentationChanges.Subscribe(MatrixCellPresentationUpdated);

            _recalculatedSubscription = _calcModelAdaptor.Recalculated.Subscribe(RedrawOnCalculationComplete);
        }

        private void RowColActionRequiresRedraw(Unit type)
        {
            // Only records the request; the redraw waits for the next Recalculated notification.
            _refreshRequired = true;
        }

        /// <summary>
        /// Example: hiding a row sets _refreshRequired, the next recalculation calls
        /// DoFullRedraw(true) and clears the flag, and a later recalculation with no row/column
        /// action passes false and draws nothing.
        /// </summary>
        private void RedrawOnCalculationComplete(UnusedType type)
        {
            Log.Trace("Calculation Complete");

            // force full redraw in case anything new has been added.
            DoFullRedraw(_refreshRequired);
            _refreshRequired = false;
        }

        /// <summary>
        /// Cause a full redraw of the whole sheet.
        /// </summary>
        /// <param name="force">True to force a redraw.</param>
        private void DoFullRedraw(bool force)
        {
            // With force false this method does nothing, so callers pass their own flag straight
            // in.
            if (!force)
                return;

            Log.Trace("DoFullRedraw - forced");
            // The layout is updated before the view model is told, so the view reads the new
            // layout.
            _sheetLayout.OnViewChanged();
            _viewModel.ViewChanged();
        }

        /// <summary>
        /// Sets the display value of the cell to refer to the value in the specified microcell
        /// </summary>
        public void CellValueUpdated(ICellBase cell)
        {
            _sheetLayout.UpdateCellLayout(MatrixRange.InvalidRange);
            // Each laid-out cell returned for this id is updated, so a cell shown at several
            // positions is refreshed at each of them.
            var layedOutCells = _sheetLayout.FindCellsByBoundId(cell.UniformId);
            UpdateLayedOutCells(layedOutCells);
        }

        public ViewPosId GetViewPosIdFromPresentationPos(MatrixPos presentationModelPos, int recordNum = 0)
        {
            return _sheetLayout.GetViewPosIdFromPresentationPos(presentationModelPos, recordNum);
        }

        public IMatrixCellPresentation GetMatrixCellPresentationFromPresentationModelPos(MatrixPos presentationModelPos)
        {
            return _sheetLayout.GetMatrixCellPresentationFromPresentationModelPos(presentationModelPos);
        }

        public IMatrixCellPresentation GetMatrixCellPresentationFromViewPos(MatrixPos viewPos)
        {
            return _sheetLayout.GetMatrixCellPresentationFromViewPos(viewPos);
        }

        /// <summary>
        /// Cells are matched by reference, so only cells using this exact presentation instance
        /// lose their cached BlockWithMetrics before the layout is reset and the whole view is
        /// rebuilt.
        /// </summary>
        public void MatrixCellPresentationUpdated(IMatrixCellPresentation cellPresentation)
        {
            // force a recalc...
            foreach (var cell in
                _sheetLayout
                    .VisibleCells
                    .Where(c => ReferenceEquals(c.CellPresentation, cellPresentation)))
            {
                cell.BlockWithMetrics = null;
            }
            _sheetLayout.ResetLayout();
            Refresh();
            _viewModel.ViewChanged();
        }

        private void UpdateLayedOutCell(LayedOutCell layedOutCell)
        {
            // Runs first because the default branch tests FormattedText.
            layedOutCell.UpdateFormattedText();

            // Buttons and graphics get their own element types; all other cells are either simple
            // static text or a general cell element.
            switch (layedOutCell.CellPresentation.PresentationTypeHint)
            {
                case CellPresentationType.Button:
                    {
                        var buttonElement = _viewModel.CreateButtonCellElement(layedOutCell, false);
                        buttonElement.UpdateLayedOutCell(layedOutCell);
                    }
                    break;
                case CellPresentationType.Graphic:
                    {
                        var cellGraphicElement = _viewModel.CreateCellGraphicElement(layedOutCell, false);
                        cellGraphicElement.UpdateLayedOutCell(layedOutCell);
                    }
                    break;
                default:
                    if (IsSimpleStaticText(layedOutCell.CellPresentation))
                    {
                        // Static text whose formatted text is null creates no element and
                        // invalidates no region.
                        if (layedOutCell.FormattedText != null)
                        {
                            var textblockElement = _viewModel.CreateTextBlockElement(layedOutCell, false);
                            UpdateTextBlock(textblockElement, layedOutCell);
                            // Marks the cell's screen location so the host repaints it.
                            _viewModel.InvalidateRegion(layedOutCell.ScreenLocation);
                        }
                    }
                    else
                    {
                        var cellElement = _viewModel.CreateCellElement(layedOutCell, true);
                        cellElement.UpdateLayedOutCell(layedOutCell);
                        _viewModel.InvalidateRegion(layedOutCell.ScreenLocation);
                    }
                    
                    break;
            }
        }

        private void UpdateLayedOutCells(IEnumerable<LayedOutCell> cells)
        {
            foreach (var c in cells)
            {
                UpdateLayedOutCell(c);
            }
        }

        private void OnViewLayoutChanged(object sender, ViewLayoutChangedArgs e)
        {
            if (!e.ModelViewportChanged)
                return;
            Refresh();
            _viewModel.ViewChanged();
        }

        public MatrixRange GetMergedRange(MatrixPos pos, out bool isMerged)
        {
            return _sheetLayout.GetMergedRange(pos, out isMerged);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sheet presented in viewport.
        /// </summary>
        public ISheetPresentation SheetPresentation
        {
            get
            {
                return _sheetLayout.Sheet;
            }
        }

        public IMatrixViewLayout ViewControl
        {
            get { return _sheetLayout; }
        }

        public ISheetLayout SheetLayout
        {
            get { return _sheetLayout; }
        }

        public IViewportMapping ViewportMapping
        {
            get { return _sheetLayout.ViewportMapping; }
        }

        public bool ShowHiddenRowsAndColumns
        {
            get { return _sheetLayout.ShowHiddenRowsAndColumns; }
            set { _sheetLayout.ShowHiddenRowsAndColumns = value;}
        }
        #endregion

        #region Methods

        public LayedOutTextBlock LayoutTextBlock(ILayedOutText text, bool useTextBaseline)
        {
            var vp = _sheetLayout.ViewportMapping;
            var block = _textLayoutEngine.LayoutTextBlock(vp, useTextBaseline, text);
            return block;
        }

        /// <summary>
        /// Lays text out without baseline alignment, places the block at its clipping rectangle in
        /// device coordinates, and reuses existing lines and chunks by index.
        /// </summary>
        private void UpdateTextBlock(TextBlockElement textBlock, ILayedOutText text)
        {
            var vp = _sheetLayout.ViewportMapping;
            var block = _textLayoutEngine.LayoutTextBlock(vp, false, text);

            var pos = block.ClippingRect.ToDevice(vp);

            textBlock.Left = pos.Left;
            textBlock.Top = pos.Top;
            textBlock.Width = pos.Width;
            textBlock.Height = pos.Height;

            textBlock.Used = true;
            var lineIndex = 0;
            foreach (var line in block.Lines)
            {
                var textLine = textBlock.GetLine(lineIndex++);
                var chunkIndex = 0;
                foreach (var chunk in line.Chunks)
                {
                    var textChunk = textLine.GetChunk(chunkIndex++);
                    textChunk.Text = chunk.Text;
                    var textPos = chunk.DrawPos.ToDevice(vp);
                    textChunk.TextX = textPos.X;
                    textChunk.TextY = textPos.Y;
                    textChunk.Format = chunk.Format;
                }
                // Removes chunks left over from earlier content; if a line had 4 chunks and now
                // has 2, chunkIndex is 2 and the last two are trimmed.
                textLine.TrimChunks(chunkIndex);
            }
            // Same rule for lines: a block that shrinks from 3 lines to 2 keeps only the first 2.
            textBlock.TrimLines(lineIndex);
        }

        /// <summary>
        /// Static text here means no bound cell, text to show, and no fill pattern; such a cell can
        /// be drawn as a plain text block.
        /// </summary>
        private static bool IsSimpleStaticText(ICellPresentation presentation)
        {
            return presentation.BoundCellId == null && presentation.GetFormattedText(false) != null && presentation.CellFormat.PatternStyle == CellPatternStyle.None;
        }

        /// <summary>
        /// The order is Reset, new visible range, stop watching, update each visible cell while
        /// collecting its bound id, then watch only those ids, then graphics and borders, then
        /// AfterRefresh.
        /// </summary>
        public void Refresh()
        {
            Log.Trace("Refresh:{0}",_sheetPresentation.Name);

            _viewModel.Reset();
            _viewModel.UpdateVisibleRange(_sheetLayout.VisiblePositionedRows(), _sheetLayout.VisiblePositionedCols());
            // Clearing first means that after scrolling, ids bound only to cells that left the
            // view no longer trigger CellValueUpdated.
            _cellObservable.StopWatchingAll();
            var watched = new List<IUniformId>();
            foreach (var c in _sheetLayout.VisibleCells)
            {
                if (c.ResolvedBindingId != null)
                    watched.Add(c.ResolvedBindingId);
                UpdateLayedOutCell(c);
            }
            _cellObservable.StartWatching(watched);
            _sheetLayout.VisibleGraphics.ForEach(CreateGraphicElement);
            _sheetLayout.VisibleBorders.ForEach(b => _viewModel.CreateBorderElement(b, false));
            _viewModel.AfterRefresh();
        }

        /// <summary>
        /// Only text graphics get their text laid out; lines and images get an element and nothing
        /// more, and any other graphic type throws ArgumentOutOfRangeException.
        /// </summary>
        private void CreateGraphicElement(LayedOutGraphic graphic)
        {
            var element = _viewModel.CreateGraphicElement(graphic, false);
            switch (graphic.Graphic.GraphicType)
            {
                case GraphicType.Text:
                    // Relies on the element for a text graphic being a TextBlockElement and the
                    // graphic being ILayedOutText; otherwise a null is passed on.
                    UpdateTextBlock(element as TextBlockElement, graphic as ILayedOutText);
                    break;
                case GraphicType.Line:
                    break;
                case GraphicType.Image:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();

            }
        }

        #endregion

        #region ILayedOutCellResolver Members


        IEnumerable<LayedOutCell> ILayedOutCellResolver.FindCellsByBoundId(IUniformId id)
        {
            if (_sheetLayout != null)
                return _sheetLayout.FindCellsByBoundId(id); 
            return Enumerable.Empty<LayedOutCell>();
        }
        #endregion

        #region Disposal
        ~SheetViewModelController()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;
        /// <summary>
        /// Set by row/column redraw requests and cleared after each recalculation.
        /// </summary>
        private bool _refreshRequired;

        /// <summary>
        /// The _disposed guard makes repeated calls do nothing; from the finalizer (disposing
        /// false) the subscriptions are not touched, only the flag is set.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                _cellObservableSubscription.Dispose();
                _matrixCellPresentationSubscription.Dispose();
                _rowColActionRedrawSubscription.Dispose();
                _rowColVisibilityResolver.Dispose();
                _recalculatedSubscription.Dispose();
            }

            _disposed = true;
        }

        #endregion

        #region Find on RGR

        public IEnumerable<IUniformId> GetPresentationLocationsForElement(INavigableByUniformId viewContext, IUniformId element)
        {
            return _sheetLayout.GetPresentationLocationsForElement(viewContext, element);
        }

        public bool IsViewPosVisible(ViewPosId sheetElement)
        {
            return _sheetLayout.IsViewPosVisible(sheetElement);
        }

        /// <summary>
        /// Only matrix positions cause scrolling; any other position returns without moving the
        /// view, and the result is always true.
        /// </summary>
        public bool ScrollToViewPos(ViewPosId sheetElement)
        {
            if (sheetElement.IsMatrixPos)
            {
                var range = _sheetLayout.ToViewMatrixPos(sheetElement).AsRange();
                _sheetLayout.MakeRangeVisible(range);
            }
            return true;
        }

        public MatrixPos ToViewMatrixPos(ViewPosId sheetElement)
        {
            return _sheetLayout.ToViewMatrixPos(sheetElement);
        }

        public IPositionedCellPresentation ToPositionedPos(ViewPosId sheetElement)
        {
            return _sheetLayout.ToPositionedPos(sheetElement);
        }

        public ViewPosId GetNextViewPosId(NextViewLocationFlags flags, ViewPosId priorLocation)
        {
            return _sheetLayout.GetNextViewPosId(flags, priorLocation);
        }

        public void HandleRowColVisibility(IUniformId uniformId, MatrixAxis matrixAxis, BindingAction action)
        {
            _rowColVisibilityResolver.HandleRowColVisibility(uniformId, matrixAxis, action);
        }

        public void LayoutWatermarks(IEnumerable<LayedOutTextWatermark> watermarks)
        {
            // Each watermark gets its model and screen rectangles from its DisplayRange before its
            // element is created; the passed objects are changed in place.
            watermarks.ForEach(wdi => _viewModel.CreateWatermarkElement(LayoutWatermark(wdi), true));
        }

        private LayedOutTextWatermark LayoutWatermark(LayedOutTextWatermark wdi)
        {
            wdi.ModelRect = _sheetLayout.MatrixRangeToModelDimensions(wdi.DisplayRange);
            wdi.ScreenRect = _sheetLayout.MatrixRangeToScreenLocation(wdi.DisplayRange);
            return wdi;
        }

        #endregion

        public void SendDebugCommand(string cmd, ViewPosId activeViewPosition, ICellBase selectedActiveModelCell)
        {
            _calcModelAdaptor.SendDebugCommand(cmd, activeViewPosition, selectedActiveModelCell);
        }
    }
}
