using System;
using System.Collections.Generic;
using Sollavo.Core.Matrix;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// Places the rows and columns of a matrix view one after another from the page origin, and
    /// finds the range of them that the viewport's model rectangle shows. ViewLayoutChanged fires
    /// after each change once a viewport mapping is set.
    /// </summary>
    public abstract class MatrixViewLayout : IMatrixViewLayout
    {
        private readonly List<PositionedRow> _positionedRows = new List<PositionedRow>();
        private readonly List<PositionedColumn> _positionedCols = new List<PositionedColumn>();
        private IMatrixLayoutDimensions _dimensions;
        private RectDimension? _toldModelViewport;
        private bool _placementChanged;

        public event EventHandler<ViewLayoutChangedArgs> ViewLayoutChanged;

        public IViewportMapping ViewportMapping { get; private set; }

        /// <summary>
        /// The view rows and columns (from 1) that meet the model viewport; invalid until a
        /// viewport mapping is set, or when it shows none.
        /// </summary>
        public MatrixRange VisibleRange { get; private set; } = MatrixRange.InvalidRange;

        protected IList<PositionedRow> PositionedRows
        {
            get { return _positionedRows; }
        }

        protected IList<PositionedColumn> PositionedCols
        {
            get { return _positionedCols; }
        }

        protected void SetSheetDefinition(IMatrixLayoutDimensions dimensions)
        {
            _dimensions = dimensions;
        }

        protected void InitializeView()
        {
            OnViewChanged();
        }

        public void SetViewportMapping(IViewportMapping viewportMapping)
        {
            ViewportMapping = viewportMapping;
            OnViewChanged();
        }

        /// <summary>
        /// Scrolls the model viewport so that its top left corner is the top left corner of the
        /// given view cell; the device viewport stays.
        /// </summary>
        public void MoveModelViewport(MatrixPos viewOrigin)
        {
            MoveModelViewport(_positionedCols[viewOrigin.Column - 1].StartPosition, _positionedRows[viewOrigin.Row - 1].StartPosition);
        }

        /// <summary>
        /// Scrolls the model viewport so that its top left corner is at the given page point; the
        /// device viewport and the scale stay.
        /// </summary>
        public void MoveModelViewport(Dimension left, Dimension top)
        {
            RectDimension model = ViewportMapping.ModelViewport;
            SetViewportMapping(new ViewportMapping
            {
                ModelViewport = RectDimension.Create(left, top, model.Width, model.Height),
                DeviceViewport = ViewportMapping.DeviceViewport
            });
        }

        /// <summary>
        /// Zooms about the top left corner: the device viewport stays and the model viewport
        /// takes the lengths its pixels span at the new scales.
        /// </summary>
        public void SetScale(PixelScale horizontalScale, PixelScale verticalScale)
        {
            RectDimension model = ViewportMapping.ModelViewport;
            RectInt device = ViewportMapping.DeviceViewport;
            SetViewportMapping(new ViewportMapping
            {
                ModelViewport = RectDimension.Create(model.Left, model.Top,
                    horizontalScale.DoublePixelsToDimension(device.Width), verticalScale.DoublePixelsToDimension(device.Height)),
                DeviceViewport = device
            });
        }

        public PixelScale HorizontalScale
        {
            get { return ViewportMapping.GetHorizontalScale(); }
        }

        /// <summary>
        /// The device rectangle of a range of view cells.
        /// </summary>
        public RectInt MatrixRangeToScreenLocation(MatrixRange range)
        {
            return ViewportMapping.ToDevice(MatrixRangeToModelDimensions(range));
        }

        /// <summary>
        /// The view cell whose row and column hold the device point (hidden ones hold none); a
        /// row or column of 0 when the point lies past them.
        /// </summary>
        public MatrixPos ScreenPosToMatrixPos(PointInt screenPos)
        {
            RectDimension model = ViewportMapping.ToModel(new RectInt(screenPos.X, screenPos.Y, 0, 0));
            int row = _positionedRows.FindIndex(r => r.EndPosition > model.Top && r.StartPosition <= model.Top) + 1;
            int col = _positionedCols.FindIndex(c => c.EndPosition > model.Left && c.StartPosition <= model.Left) + 1;
            return new MatrixPos(row, col);
        }

        /// <summary>
        /// Places the rows and columns again, and with a viewport mapping finds the visible range
        /// and tells the listeners.
        /// </summary>
        public void OnViewChanged()
        {
            bool rowsMoved = Place(_positionedRows, _dimensions.RowHeights, (row, top) => new PositionedRow(row.Id, row.RowColNumber, top, row.Size));
            bool colsMoved = Place(_positionedCols, _dimensions.ColumnWidths, (col, left) => new PositionedColumn(col.Id, col.RowColNumber, left, col.Size));
            _placementChanged |= rowsMoved | colsMoved;

            if (ViewportMapping == null)
                return;

            RectDimension viewport = ViewportMapping.ModelViewport;
            SetPixels(_positionedRows, r => new PointDimension(viewport.Left, r.StartPosition), r => new PointDimension(viewport.Left, r.EndPosition), p => p.Y);
            SetPixels(_positionedCols, c => new PointDimension(c.StartPosition, viewport.Top), c => new PointDimension(c.EndPosition, viewport.Top), p => p.X);
            Dimension viewportBottom = viewport.Top + viewport.Height;
            Dimension viewportRight = viewport.Left + viewport.Width;
            // A row or column is visible when any of it lies inside the viewport: the first ends
            // below its top edge, the last starts above its bottom edge.
            int row1 = _positionedRows.FindIndex(r => r.EndPosition > viewport.Top) + 1;
            int row2 = _positionedRows.FindLastIndex(r => r.StartPosition < viewportBottom) + 1;
            int col1 = _positionedCols.FindIndex(c => c.EndPosition > viewport.Left) + 1;
            int col2 = _positionedCols.FindLastIndex(c => c.StartPosition < viewportRight) + 1;
            VisibleRange = row1 > 0 && row2 >= row1 && col1 > 0 && col2 >= col1
                ? new MatrixRange(row1, col1, row2, col2)
                : MatrixRange.InvalidRange;

            bool modelViewportChanged = _toldModelViewport != viewport || _placementChanged;
            _toldModelViewport = viewport;
            _placementChanged = false;
            ViewLayoutChanged?.Invoke(this, new ViewLayoutChangedArgs(modelViewportChanged));
        }

        /// <summary>
        /// Sets each row's (or column's) device start and length from the mapping of its edges.
        /// </summary>
        private void SetPixels<T>(List<T> placed, Func<T, PointDimension> start, Func<T, PointDimension> end, Func<PointInt, int> axis)
            where T : PositionedRowCol
        {
            foreach (T item in placed)
            {
                item.StartPixel = axis(ViewportMapping.ToDevice(start(item)));
                item.PixelLength = axis(ViewportMapping.ToDevice(end(item))) - item.StartPixel;
            }
        }

        /// <summary>
        /// Places each row (or column) where the one before it ends, the first at the origin;
        /// true when they differ from those placed before (other ids or other ends).
        /// </summary>
        private static bool Place<T>(List<T> placed, IEnumerable<RowColDimension> sizes, Func<RowColDimension, Dimension, T> create)
            where T : PositionedRowCol
        {
            var before = placed.Select(p => Tuple.Create(p.Id, p.EndPosition)).ToList();
            placed.Clear();
            Dimension start = Dimension.Zero;
            foreach (RowColDimension size in sizes)
            {
                T item = create(size, start);
                placed.Add(item);
                start = item.EndPosition;
            }
            return !before.SequenceEqual(placed.Select(p => Tuple.Create(p.Id, p.EndPosition)));
        }

        /// <summary>
        /// The model rectangle of a range of view cells, from the top left of its first cell to
        /// the bottom right of its last; a range past the last row or column ends there.
        /// </summary>
        public RectDimension MatrixRangeToModelDimensions(MatrixRange range)
        {
            PositionedRow firstRow = _positionedRows[range.Row1 - 1];
            PositionedRow lastRow = _positionedRows[Math.Min(range.Row2, _positionedRows.Count) - 1];
            PositionedColumn firstCol = _positionedCols[range.Column1 - 1];
            PositionedColumn lastCol = _positionedCols[Math.Min(range.Column2, _positionedCols.Count) - 1];
            return RectDimension.Create(firstCol.StartPosition, firstRow.StartPosition,
                lastCol.EndPosition - firstCol.StartPosition, lastRow.EndPosition - firstRow.StartPosition);
        }

        protected ViewPosId GetViewPosId(MatrixPos viewPos)
        {
            return new ViewPosId(_positionedRows[viewPos.Row - 1].Id, _positionedCols[viewPos.Column - 1].Id);
        }

        /// <summary>
        /// The cell at a view position, visible or not; null outside the laid out rows and
        /// columns.
        /// </summary>
        protected VisibleCellInfo GetVisibleCellInfo(MatrixPos viewPos)
        {
            if (viewPos.Row < 1 || viewPos.Row > _positionedRows.Count ||
                viewPos.Column < 1 || viewPos.Column > _positionedCols.Count)
                return null;
            return CreateVisibleCellInfo(_positionedRows[viewPos.Row - 1], _positionedCols[viewPos.Column - 1]);
        }

        protected VisibleCellInfo CreateVisibleCellInfo(PositionedRow row, PositionedColumn col)
        {
            return new VisibleCellInfo(row, col, ViewportMapping);
        }

        /// <summary>
        /// What the selector makes of each cell of the range that lies in the visible range, row
        /// by row, skipping hidden rows and columns and the cells it makes nothing (null) of.
        /// </summary>
        protected IEnumerable<T> SelectVisiblePositionsInRange<T>(MatrixRange range, Func<PositionedRow, PositionedColumn, T> selector)
            where T : class
        {
            if (VisibleRange.Invalid)
                yield break;
            int row2 = Math.Min(range.Row2, VisibleRange.Row2);
            int col1 = Math.Max(range.Column1, VisibleRange.Column1);
            int col2 = Math.Min(range.Column2, VisibleRange.Column2);
            for (int row = Math.Max(range.Row1, VisibleRange.Row1); row <= row2; row++)
            {
                PositionedRow positionedRow = _positionedRows[row - 1];
                if (!positionedRow.IsVisible)
                    continue;
                for (int col = col1; col <= col2; col++)
                {
                    PositionedColumn positionedCol = _positionedCols[col - 1];
                    if (!positionedCol.IsVisible)
                        continue;
                    T item = selector(positionedRow, positionedCol);
                    if (item != null)
                        yield return item;
                }
            }
        }
    }
}
