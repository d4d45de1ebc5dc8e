using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// A matrix that shows each item of the inner matrix converted, with its position; the
    /// conversion also gets the positions where the inner matrix holds no item (with null).
    /// </summary>
    public class ConvertingMatrixAdapter<TInner, T> : IMatrix<T>
    {
        private readonly IMatrix<TInner> _inner;
        private readonly Func<MatrixPos, TInner, T> _convert;

        public ConvertingMatrixAdapter(IMatrix<TInner> inner, Func<MatrixPos, TInner, T> convert)
        {
            _inner = inner;
            _convert = convert;
        }

        public int NumRows { get { return _inner.NumRows; } }

        public int NumCols { get { return _inner.NumCols; } }

        public T GetItem(MatrixPos pos)
        {
            return _convert(pos, _inner.GetItem(pos));
        }

        public T GetOrCreateItem(MatrixPos pos)
        {
            return _convert(pos, _inner.GetOrCreateItem(pos));
        }

        public IEnumerable<T> Items
        {
            get { return _inner.ItemsWithPosition().Select(item => _convert(item.Position, item.Item)); }
        }

        public IEnumerable<IItemWithMatrixPos<T>> ItemsInRangeWithPosition(MatrixRange range, MissingItemHandling missingItemHandling)
        {
            return _inner.ItemsInRangeWithPosition(range, missingItemHandling)
                .Select(item => (IItemWithMatrixPos<T>)new ItemWithMatrixPos<T>(item.Position, _convert(item.Position, item.Item)));
        }
    }
}
