using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A grid cell: its position, its column and row formats, and the merged range it heads or
    /// lies in (a one-cell range when it is not merged).
    /// </summary>
    public interface IMatrixCellPresentation : ICellPresentation
    {
        MatrixPos CellPosition { get; }

        ColFormat Column { get; }

        RowFormat Row { get; }

        bool IsMerged { get; }

        bool IsMergedHead { get; }

        MatrixRange MergedRange { get; }
    }
}
