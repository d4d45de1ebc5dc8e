using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Calculation.ValueArray
{
    /// <summary>
    /// A value that refers to one position of an array of cell data.
    /// </summary>
    public interface IValueArrayRef
    {
        ICellDataArray Array { get; }

        MatrixPos ReferencedPosition { get; }
    }
}
