/*
 * Gives a read-only view of one sheet, built from a SheetPresentationRecord and a shared
 * CacheContext. Print areas and expandable sections are served by adaptors over the record. Row
 * formats, column formats, visibility bindings and the cell matrix are built the first time they
 * are read and then cached in fields. Cell change notifications go through a watcher that is
 * created on the first MatrixCellChanges call. The watcher's callbacks set or clear the Watched
 * flag on the cells in each range, and NotifyCellChanged forwards a change only to observers
 * registered for that cell's position. Every setter and mutating method throws
 * InvalidOperationException.
 */
namespace Sollavo.Runtime.Presentation.Records
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Linq;

    using Sollavo.Core;
    using Sollavo.Core.Collections;
    using Sollavo.Core.Collections.Spans;
    using Sollavo.Core.Layout;
    using Sollavo.Core.Matrix;
    using Sollavo.Core.UniformId;
    using Sollavo.Core.UniformId.Implementation;
    using Sollavo.Runtime.Presentation.Standard;
    using Sollavo.Runtime.Structure.Forms.Common;

    internal class SheetPresentation : NavigableChildBase<IFormPresentation, string, string>, ISheetPresentation
    {
        private readonly CacheContext _context;

        private readonly IItemProvider<string, ISheetPrintArea> _printAreas;

        private readonly SheetPresentationRecord _record;

        private readonly IItemProvider<string, ISheetSection> _sections;

        /// <summary>
        /// This field and the ones below stay null until their property is first read, and then
        /// hold the built value.
        /// </summary>
        private IFormatSpans<ColFormat> _colFormatSpans;

        private MatrixCellPresentationWatcher _matrixCellValueWatcher;

        private IMatrix<IMatrixCellPresentation> _matrixCells;

        private IList<RowColVisibilityBinding> _rowColVisibilityBindings;

        private IFormatSpans<RowFormat> _rowFormatSpans;

        public SheetPresentation(
            IFormPresentation parent,
            SheetPresentationRecord record,
            CacheContext context) : base(parent)
        {
            _record = record;
            _context = context;
            _printAreas = new ArrayItemProvider<string, ISheetPrintArea>(new SheetPrintAreaRecordAdaptor(this, _record));
            _sections = new ArrayItemProvider<string, ISheetSection>(new SheetSectionRecordAdaptor(this, _record, _context));
        }

        public override string Id => _record.Name;

        /// <summary>
        /// Resolves only segments on the matrix-cell axis, by reading a MatrixPos from the segment
        /// and looking it up in the cell matrix. Any other axis returns null.
        /// </summary>
        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            if (segment.Axis.AxisId == FormsetUniformIdAxis.MatrixCell.AxisId)
            {
                MatrixPos position = segment.GetValue<MatrixPos>();
                IMatrixCellPresentation cell = SpreadsheetCells.GetItem(position);
                return cell;
            }

            return null;
        }

        public string Name
        {
            get => _record.Name;
            // The sheet is read-only, so this and every other setter here throws.
            set => throw new InvalidOperationException();
        }

        public IFormPresentation Form => Parent;

        public int Index
        {
            get => _record.Index;
            set => throw new InvalidOperationException();
        }

        public MatrixRange SheetLimit
        {
            get => _record.SheetLimit;
            set => throw new InvalidOperationException();
        }

        public Dimension Height
        {
            get => _record.Height;
            set => throw new InvalidOperationException();
        }

        public Dimension Width
        {
            get => _record.Width;
            set => throw new InvalidOperationException();
        }

        public TabOrder TabOrder
        {
            get => _record.TabOrder;
            set => throw new InvalidOperationException();
        }

        public IItemProvider<string, ISheetPrintArea> PrintAreas => _printAreas;

        /// <summary>
        /// The ?? assignment builds the spans on the first read and reuses them after that.
        /// </summary>
        public IFormatSpans<RowFormat> RowFormats => _rowFormatSpans ?? (_rowFormatSpans = GetRowFormatSpans());

        public IFormatSpans<ColFormat> ColFormats => _colFormatSpans ?? (_colFormatSpans = GetColFormatSpans());

        public IEnumerable<RowColVisibilityBinding> RowColBindings => _rowColVisibilityBindings ?? (_rowColVisibilityBindings = GetRowColVisibilityBindings());

        public IItemProvider<string, ISheetSection> ExpandableSections => _sections;

        public IEnumerable<MatrixRange> MergedRanges => _record.MergedRanges;

        public IMatrix<IMatrixCellPresentation> SpreadsheetCells => _matrixCells ?? (_matrixCells = GetMatrixCells());

        /// <summary>
        /// This view has no positioned cells, so the sequence is always empty.
        /// </summary>
        public IEnumerable<IPositionedCellPresentation> PositionedCells => Enumerable.Empty<IPositionedCellPresentation>();

        /// <summary>
        /// Union drops duplicate references between matrix cells and positioned cells.
        /// </summary>
        public IEnumerable<ICellPresentation> AllCells => SpreadsheetCells.Items.Cast<ICellPresentation>().Union(PositionedCells);

        /// <summary>
        /// Lines and images are cast to IGraphic and merged, and Union drops any repeated
        /// reference.
        /// </summary>
        public IEnumerable<IGraphic> Graphics => _record.Lines.Cast<IGraphic>().Union(_record.Images.Cast<IGraphic>());

        public void Merge(MatrixRange range) => throw new InvalidOperationException();

        public void Unmerge(MatrixPos position) => throw new InvalidOperationException();

        public void AddRowColVisibilityBinding(RowColVisibilityBinding binding) => throw new InvalidOperationException();

        public ITextGraphic CreateTextGraphic() => throw new InvalidOperationException();

        public ILineGraphic CreateLineGraphic() => throw new InvalidOperationException();

        public IImageGraphic CreateImageGraphic() => throw new InvalidOperationException();

        public IPositionedCellPresentation CreatePositionedCell() => throw new InvalidOperationException();

        /// <summary>
        /// The watcher is created on first use with the range callbacks below, so later
        /// subscriptions share one watcher.
        /// </summary>
        public IObservable<IMatrixCellPresentation> MatrixCellChanges(IEnumerable<MatrixRange> toWatch)
        {
            if (_matrixCellValueWatcher == null)
                _matrixCellValueWatcher = new MatrixCellPresentationWatcher(WatchRangeAdded, WatchRangeRemoved);
            return _matrixCellValueWatcher.GetMatrixCellPresentationObservable(toWatch);
        }

        public IObservable<IPositionedCellPresentation> PositionedCellChanges() => throw new NotImplementedException();

        public void NotifyCellChanged(ICellPresentation cellPresentation)
        {
            // Only matrix cells take part in change notification. Other cell kinds are ignored.
            if (cellPresentation is IMatrixCellPresentation matrixCell)
                NotifyMatrixCellChanged(matrixCell);
        }

        protected override UniformIdAxis GetUniformIdAxis() => FormsetUniformIdAxis.Sheet;

        private IFormatSpans<RowFormat> GetRowFormatSpans()
        {
            var formatSpans = new Standard.RowFormats();

            // With no stored spans, one default format covers rows 1 to 65536, which matches the
            // row count of the cell matrix.
            if (_record.RowFormatSpans.Length == 0)
            {
                formatSpans.ApplyFormat(1, 65536, RowFormat.Default);
                return formatSpans;
            }

            for (var i = 0; i < _record.RowFormatSpans.Length; i++)
            {
                RowFormatRecord span = _record.RowFormatSpans[i];
                // Spans are applied in record order. Where spans overlap, the outcome depends on
                // how ApplyFormat combines them.
                formatSpans.ApplyFormat(span.Start, span.End, new RowFormat(span.Height, span.Hidden));
            }

            return formatSpans;
        }

        private IFormatSpans<ColFormat> GetColFormatSpans()
        {
            var formatSpans = new ColumnFormats();

            if (_record.ColFormatSpans.Length == 0)
            {
                // With no stored spans, one default format covers columns 1 to 256, which matches
                // the column count of the cell matrix.
                formatSpans.ApplyFormat(1, 256, ColFormat.Default);
                return formatSpans;
            }

            for (var i = 0; i < _record.ColFormatSpans.Length; i++)
            {
                ColFormatRecord span = _record.ColFormatSpans[i];
                formatSpans.ApplyFormat(span.Start, span.End, new ColFormat(span.Width, span.Hidden));
            }

            return formatSpans;
        }

        private IList<RowColVisibilityBinding> GetRowColVisibilityBindings()
        {
            var result = new List<RowColVisibilityBinding>();

            for (var i = 0; i < _record.RowColVisibility.Length; i++)
            {
                RowColVisibilityRecord rc = _record.RowColVisibility[i];
                // Each binding's stored reference is resolved to a uniform id through the shared
                // context.
                result.Add(new RowColVisibilityBinding(rc.Axis, rc.Index, _context.GetUniformId(rc.Binding)));
            }

            return result;
        }

        private IMatrix<IMatrixCellPresentation> GetMatrixCells()
        {
            // The matrix is 65536 rows by 256 columns. CellNotNull decides which slots count as
            // present.
            var cells = new MatrixWithSetItem<IMatrixCellPresentation>(65536, 256, CellFactory, CellNotNull);
            for (var i = 0; i < _record.SpreadsheetCells.Length; i++)
            {
                MatrixCellPresentationRecord cellRecord = _record.SpreadsheetCells[i];
                // The cell records serve as the cell presentations, so each one is given the
                // context and this sheet before it is stored. These assignments change the shared
                // record objects.
                cellRecord.Context = _context;
                cellRecord.Sheet = this;
                // FormattedTextId indexes into the sheet's FormattedText array. A value of -1
                // means the cell has no formatted text.
                if (cellRecord.FormattedTextId > -1)
                    cellRecord.FormattedTextRecord = _record.FormattedText[cellRecord.FormattedTextId];
                cells.SetItem(cellRecord.CellPosition, cellRecord);
            }

            return cells;
        }

        private static bool CellNotNull(IMatrixCellPresentation arg) => arg != null;

        /// <summary>
        /// Throws if the matrix ever asks for a new cell, because cells come only from the record.
        /// </summary>
        private IMatrixCellPresentation CellFactory(MatrixPos arg) => throw new InvalidOperationException();

        private void WatchRangeRemoved(MatrixRange range)
        {
            // Clears the Watched flag on every existing cell in a range that is no longer
            // observed.
            var cells = SpreadsheetCells.ItemsInRange(range);
            foreach (var cell in cells)
                cell.Watched = false;
        }

        private void WatchRangeAdded(MatrixRange range)
        {
            var cells = SpreadsheetCells.ItemsInRange(range);
            foreach (var cell in cells)
                cell.Watched = true;
        }

        private void NotifyMatrixCellChanged(IMatrixCellPresentation cellPresentation)
        {
            // Nothing has subscribed yet, so there is nobody to notify.
            if (_matrixCellValueWatcher == null)
                return;
            // Gets the watchers registered for this cell's position. Null means none are
            // registered.
            var observables = _matrixCellValueWatcher.Data(cellPresentation.CellPosition);
            if (observables == null)
                return;
            foreach (var watcher in observables)
                watcher.NotifyCellChanged(cellPresentation);
        }
    }
}
