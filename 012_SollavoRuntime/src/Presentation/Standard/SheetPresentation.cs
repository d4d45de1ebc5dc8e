/*
 * Standard sheet implementation. It holds a cell matrix sized 65536 by 256 whose cells are made on
 * demand by CellFactory. It also keeps lists of graphics and positioned cells, the set of merged
 * ranges, row and column format spans, and item providers for sections and print areas. The
 * cell-change watcher is created on the first MatrixCellChanges call. Its range callbacks set the
 * Watched flag on existing cells, and CellFactory gives the same flag to cells made later inside a
 * watched range. NotifyCellChanged passes matrix cell changes to the watchers at that cell's
 * position. Merge replaces each cell in a range with one head and body cells that point to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Presentation.Standard
{
    class SheetPresentation : NavigableChildBase<IFormPresentation, string, string>, ISheetPresentation, ISupportCellNotification
    {
        private readonly ColumnFormats _colFormats;
        private readonly RowFormats _rowFormats;
        private readonly IMatrixWithSetItem<IMatrixCellPresentation> _spreadsheetCells;
        /// <summary>
        /// Sections are created on first request for an id, via CreateExpandableSection.
        /// </summary>
        private readonly IItemProvider<string, ISheetSection> _expandableSections = new DictionaryItemProvider<string, ISheetSection>(CreateExpandableSection);
        /// <summary>
        /// Stays null until MatrixCellChanges is first called.
        /// </summary>
        private MatrixCellPresentationWatcher _matrixCellValueWatcher;
        /// <summary>
        /// A set, so merging the same range a second time does nothing.
        /// </summary>
        private readonly HashSet<MatrixRange> _mergedRanges = new HashSet<MatrixRange>();
        private readonly List<IGraphic> _objects = new List<IGraphic>();
        private readonly List<IPositionedCellPresentation> _positionedCells = new List<IPositionedCellPresentation>();
        private readonly List<RowColVisibilityBinding> _rowColVisibilityBindings = new List<RowColVisibilityBinding>();
        /// <summary>
        /// One counter serves text, line and image graphics, so their ids never repeat within a
        /// sheet; the first id is 1.
        /// </summary>
        private int _nextGraphicId = 1;

        private readonly IItemProvider<string, ISheetPrintArea> _sheetPrintArea = new DictionaryItemProvider<string, ISheetPrintArea>(CreateSheetPrintDefinition);

        private static ISheetPrintArea CreateSheetPrintDefinition(string id)
        {
            return new SheetPrintArea(id);
        }

        private static ISheetSection CreateExpandableSection(string id)
        {
            return new SheetSection(id);
        }

        internal SheetPresentation(FormPresentation form, int index = 1)
            : base(form)
        {
            // CellFactory builds missing cells and CellNotNull is the test handed to the matrix
            // alongside it.
            _spreadsheetCells = new MatrixWithSetItem<IMatrixCellPresentation>(
                65536, 256, CellFactory, CellNotNull);

            Index = index;
            _rowFormats = new RowFormats();
            _colFormats = new ColumnFormats();

            this.InitializeDefaults();
        }

        #region ISheetPresentation Members

        internal FormPresentation BackingForm { get { return (FormPresentation) this.Parent; } }

        public Rect Position { get; set; }

        public string Name { get; set; }

        public IFormPresentation Form { get { return Parent; } }

        public int Index { get; set; }

        public MatrixRange SheetLimit { get; set; }

        public Dimension Height { get; set; }
        public Dimension Width { get; set; }

        public TabOrder TabOrder { get; set; }

        /// <summary>
        /// AsReadOnly stops callers from adding cells through a cast of the returned sequence.
        /// </summary>
        public IEnumerable<IPositionedCellPresentation> PositionedCells { get { return _positionedCells.AsReadOnly(); } }

        public IEnumerable<ICellPresentation> AllCells
        {
            // Union drops duplicates by default equality, so a cell present in both sequences
            // appears once.
            get { return SpreadsheetCells.Items.Union(PositionedCells.Cast<ICellPresentation>()); }
        }

        public IEnumerable<IGraphic> Graphics
        {
            get { return _objects; }
        }

        public IEnumerable<RowColVisibilityBinding> RowColBindings
        {
            get { return _rowColVisibilityBindings; }
        }

        public IItemProvider<string, ISheetSection> ExpandableSections
        {
            get { return _expandableSections; }
        }

        /// <summary>
        /// Merge cells in <see cref="MatrixRange"/> creating a single head in upper left corner
        /// </summary>
        /// <param name="range">Range to merge</param>
        public void Merge(MatrixRange range)
        {
            // HashSet.Add returns false for a range already held, so the replacement below runs at
            // most once per range.
            if (!_mergedRanges.Add(range)) return; // Range already contained

            MergedCellHeadPresentation head = null;
            foreach (var cellWithMatrix in _spreadsheetCells.ItemsInRangeWithPosition(
                                                                                      range,
                                                                                      MissingItemHandling.Default))
            {
                // The first position the matrix yields becomes the head; every later position
                // becomes a body cell pointing to it.
                if(head == null)
                {
                    head = new MergedCellHeadPresentation(this, range);
                    // Content of the cell already at the head position is copied into the head;
                    // with no cell there the head keeps its defaults.
                    if (cellWithMatrix.Item != null)
                    {
                        PresentationDuplicator.DuplicateCellPresentation(cellWithMatrix.Item, head);
                    }
                    _spreadsheetCells.SetItem(cellWithMatrix.Position, head);
                }
                else
                {
                    var bodyCell = new MergedCellBodyPresentation(this, cellWithMatrix.Position, head);
                    _spreadsheetCells.SetItem(cellWithMatrix.Position, bodyCell);
                }
            }
        }

        public void Unmerge(MatrixPos position)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<MatrixRange> MergedRanges { get { return _mergedRanges; } }

        public void AddRowColVisibilityBinding(RowColVisibilityBinding binding)
        {
            // Uses List.Contains, so a binding equal to one already added is ignored.
            if (!_rowColVisibilityBindings.Contains(binding))
            {
                _rowColVisibilityBindings.Add(binding);
            }
        }

        public IMatrix<IMatrixCellPresentation> SpreadsheetCells { get { return _spreadsheetCells; } }

        public ITextGraphic CreateTextGraphic()
        {
            // Post-increment: the first graphic created gets id 1 and the next gets 2.
            var text = new TextPresentation(_nextGraphicId++);
            _objects.Add(text);
            return text;
        }

        public ILineGraphic CreateLineGraphic()
        {
            var line = new LinePresentation(_nextGraphicId++);
            _objects.Add(line);
            return line;
        }

        public IImageGraphic CreateImageGraphic()
        {
            var image = new ImagePresentation(_nextGraphicId++);
            _objects.Add(image);
            return image;
        }

        public IPositionedCellPresentation CreatePositionedCell()
        {
            var cell = new PositionedCellPresentation(this);
            _positionedCells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Create an observable for value changes of <see cref="IMatrixCellPresentation"/>
        /// </summary>
        /// <param name="toWatch">Range of cells to watch. No notifications for other cell.</param>
        /// <returns>Observable with notifications for <see cref="IMatrixCellPresentation"/> changes</returns>
        public IObservable<IMatrixCellPresentation> MatrixCellChanges(IEnumerable<MatrixRange> toWatch)
        {
            // The watcher is given the two range callbacks so that starting or stopping a watch
            // flips Watched on the cells in that range.
            if (_matrixCellValueWatcher == null)
            {
                _matrixCellValueWatcher =
                    new MatrixCellPresentationWatcher(WatchRangeAdded, WatchRangeRemoved);
            }

            return _matrixCellValueWatcher.GetMatrixCellPresentationObservable(toWatch);
        }

        public IObservable<IPositionedCellPresentation> PositionedCellChanges()
        {
            throw new NotSupportedException();
        }

        public IItemProvider<string, ISheetPrintArea> PrintAreas { get { return _sheetPrintArea; } }

        public IFormatSpans<RowFormat> RowFormats { get { return _rowFormats; } }

        public IFormatSpans<ColFormat> ColFormats { get { return _colFormats; } }

        #endregion ISheetPresentation Members

        #region INavigableByUniformId Members

        public override string Id { get { return Name; } }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            return null;
        }

        #endregion INavigableByUniformId Members

        public void NotifyCellChanged(ICellPresentation cellPresentation)
        {
            var cell = cellPresentation as IMatrixCellPresentation;
            if (cell != null)
            {
                NotifyMatrixCellChanged(cell);
            }
        }

        private void NotifyMatrixCellChanged(IMatrixCellPresentation cellPresentation)
        {
            // Data returns the watchers for this position, or null when no watched range covers
            // it.
            var watchers = _matrixCellValueWatcher.Data(cellPresentation.CellPosition);
            if (watchers == null)
                return;

            // The watchers are copied to a list first, so the loop runs over a fixed snapshot.
            var toNotify = watchers.ToList();

            foreach (var cell in toNotify)
            {
                cell.NotifyCellChanged(cellPresentation);
            }
        }

        private void WatchRangeRemoved(MatrixRange range)
        {
            // Cells created later in this range are not affected here; CellFactory sets their flag
            // from the watcher when they are made.
            foreach (var cell in this.SpreadsheetCells.ItemsInRange(range))
            {
                cell.Watched = false;
            }
        }

        private void WatchRangeAdded(MatrixRange range)
        {
            foreach (var cell in this.SpreadsheetCells.ItemsInRange(range))
            {
                cell.Watched = true;
            }
        }

        private static bool CellNotNull(IMatrixCellPresentation cell) { return cell != null; }

        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.Sheet;
        }

        private IMatrixCellPresentation CellFactory(MatrixPos pos)
        {
            var cell = new MatrixCellPresentation(this, pos);
            // A cell first built inside a watched range starts watched, which matches the cells
            // WatchRangeAdded has already flagged.
            if (_matrixCellValueWatcher != null && _matrixCellValueWatcher.Contains(pos))
            {
                cell.Watched = true;
            }
            return cell;
        }
    }
}
