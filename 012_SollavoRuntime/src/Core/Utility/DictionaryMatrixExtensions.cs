using System;
using System.Collections.Generic;
using Sollavo.Core.Matrix;

namespace Sollavo.Core.Utility
{
    public static class DictionaryMatrixExtensions
    {
        /// <summary>
        /// A matrix holding the items keyed by a position in the range, each at its key; it makes
        /// no items of its own.
        /// </summary>
        public static IMatrix<T> AsMatrix<T>(this IDictionary<MatrixPos, T> items, MatrixRange range)
        {
            var matrix = new MatrixWithSetItem<T>(range.Row2, range.Column2,
                pos => { throw new InvalidOperationException("The matrix holds only the items it was made from"); }, item => item != null);
            foreach (var pair in items)
            {
                if (range.Contains(pair.Key))
                    matrix.SetItem(pair.Key, pair.Value);
            }
            return matrix;
        }
    }
}
