using System.Linq;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Calculation.Values
{
    public static class ValueSlotMatrixExtensions
    {
        /// <summary>
        /// Unsets the entered value of every item of the matrix, in place.
        /// </summary>
        public static void Clear<T>(this IMatrix<T> matrix) where T : IValueSlot
        {
            matrix.ClearRange(matrix.Extent());
        }

        /// <summary>
        /// Unsets the entered value of the items in the range, in place; positions without an
        /// item stay without one.
        /// </summary>
        public static void ClearRange<T>(this IMatrix<T> matrix, MatrixRange range) where T : IValueSlot
        {
            foreach (var item in matrix.ItemsInRange(range).ToList())
                item.Value = RawValue.Unset;
        }
    }
}
