using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// The inner matrix with rows and columns swapped: row r, column c shows the inner item at
    /// row c, column r.
    /// </summary>
    public class MatrixTransposed<T> : IMatrix<T>
    {
        private readonly IMatrix<T> _inner;

        public MatrixTransposed(IMatrix<T> inner)
        {
            _inner = inner;
        }

        public int NumRows { get { return _inner.NumCols; } }

        public int NumCols { get { return _inner.NumRows; } }

        public T GetItem(MatrixPos pos)
        {
            return _inner.GetItem(Swap(pos));
        }

        public T GetOrCreateItem(MatrixPos pos)
        {
            return _inner.GetOrCreateItem(Swap(pos));
        }

        public IEnumerable<T> Items
        {
            get { return this.ItemsWithPosition().Select(item => item.Item); }
        }

        /// <summary>
        /// Row by row of this matrix, which is column by column of the inner one.
        /// </summary>
        public IEnumerable<IItemWithMatrixPos<T>> ItemsInRangeWithPosition(MatrixRange range, MissingItemHandling missingItemHandling)
        {
            return _inner.ItemsInRangeWithPosition(new MatrixRange(Swap(range.Cell1), Swap(range.Cell2)), missingItemHandling)
                .Select(item => (IItemWithMatrixPos<T>)new ItemWithMatrixPos<T>(Swap(item.Position), item.Item))
                .OrderBy(item => item.Position.Row).ThenBy(item => item.Position.Column);
        }

        private static MatrixPos Swap(MatrixPos pos)
        {
            return new MatrixPos(pos.Column, pos.Row);
        }
    }
}
