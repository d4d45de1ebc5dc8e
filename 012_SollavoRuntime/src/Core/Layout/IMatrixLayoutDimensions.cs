using System;
using System.Collections.Generic;
using Sollavo.Core.Matrix;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// The rows and columns a matrix view lays out, in view order with their sizes, and how a
    /// presentation position maps into the view. Changed fires whenever they change.
    /// </summary>
    public interface IMatrixLayoutDimensions
    {
        IEnumerable<RowColDimension> RowHeights { get; }

        IEnumerable<RowColDimension> ColumnWidths { get; }

        bool ShowHiddenRowsAndColumns { get; set; }

        ViewPosId GetViewPosIdFromPresentationPos(MatrixPos pos, int recordNum = 0);

        IObservable<IMatrixLayoutDimensions> Changed { get; }
    }
}
