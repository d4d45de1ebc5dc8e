using Sollavo.Core.Matrix;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A cell of a matrix view where its row and column meet: its id, its view position, the
    /// presentation position it shows, and its rectangle in model lengths and on the device.
    /// </summary>
    public class VisibleCellInfo
    {
        public VisibleCellInfo(PositionedRow row, PositionedColumn column, IViewportMapping viewportMapping)
        {
            Id = new ViewPosId(row.Id, column.Id);
            ViewPosition = new MatrixPos(row.RowNumber, column.ColumnNumber);
            PresentationModelPosition = Id.PresentationModelPosition;
            ModelDimensions = RectDimension.Create(column.StartPosition, row.StartPosition,
                column.EndPosition - column.StartPosition, row.EndPosition - row.StartPosition);
            ScreenLocation = viewportMapping.ToDevice(ModelDimensions);
        }

        public ViewPosId Id { get; }

        public MatrixPos ViewPosition { get; }

        public MatrixPos PresentationModelPosition { get; }

        public RectDimension ModelDimensions { get; }

        public RectInt ScreenLocation { get; }
    }
}
