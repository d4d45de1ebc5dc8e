using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// A matrix that gives a made-up item where the inner matrix holds none; the made-up items are
    /// not kept.
    /// </summary>
    public class MatrixFillInAdapter<T> : IMatrix<T>
    {
        private readonly IMatrix<T> _inner;
        private readonly Func<MatrixPos, T> _fillIn;

        public MatrixFillInAdapter(IMatrix<T> inner, Func<MatrixPos, T> fillIn)
        {
            _inner = inner;
            _fillIn = fillIn;
        }

        public int NumRows { get { return _inner.NumRows; } }

        public int NumCols { get { return _inner.NumCols; } }

        public T GetItem(MatrixPos pos)
        {
            var item = _inner.GetItem(pos);
            return item == null ? _fillIn(pos) : item;
        }

        public T GetOrCreateItem(MatrixPos pos)
        {
            return _inner.GetOrCreateItem(pos);
        }

        public IEnumerable<T> Items { get { return _inner.Items; } }

        /// <summary>
        /// Every position of the range has an item, unless the missing ones are to be skipped.
        /// </summary>
        public IEnumerable<IItemWithMatrixPos<T>> ItemsInRangeWithPosition(MatrixRange range, MissingItemHandling missingItemHandling)
        {
            if (missingItemHandling == MissingItemHandling.SkipItem)
                return _inner.ItemsInRangeWithPosition(range, missingItemHandling);
            return _inner.ItemsInRangeWithPosition(range, MissingItemHandling.NullItem)
                .Select(item => item.Item == null ? new ItemWithMatrixPos<T>(item.Position, _fillIn(item.Position)) : item);
        }
    }
}
