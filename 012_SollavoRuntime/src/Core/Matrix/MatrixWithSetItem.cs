using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// A sparse grid of items by position. Positions are 1-based, as MatrixPos is.
    /// </summary>
    public interface IMatrix<T>
    {
        int NumRows { get; }

        int NumCols { get; }

        /// <summary>
        /// The item at the position, or the default when none is there.
        /// </summary>
        T GetItem(MatrixPos pos);

        /// <summary>
        /// The item at the position, created when none is there.
        /// </summary>
        T GetOrCreateItem(MatrixPos pos);

        /// <summary>
        /// The items that are present, row by row.
        /// </summary>
        IEnumerable<T> Items { get; }

        /// <summary>
        /// The positions of the range row by row with their items; the handling says what comes
        /// where there is no item.
        /// </summary>
        IEnumerable<IItemWithMatrixPos<T>> ItemsInRangeWithPosition(MatrixRange range, MissingItemHandling missingItemHandling);
    }

    public interface IMatrixWithSetItem<T> : IMatrix<T>
    {
        void SetItem(MatrixPos pos, T item);
    }

    public class MatrixWithSetItem<T> : IMatrixWithSetItem<T>
    {
        private readonly SortedDictionary<MatrixPos, T> _items = new SortedDictionary<MatrixPos, T>(
            Comparer<MatrixPos>.Create((a, b) => a.Row != b.Row ? a.Row.CompareTo(b.Row) : a.Column.CompareTo(b.Column)));
        private readonly Func<MatrixPos, T> _create;
        private readonly Func<T, bool> _isPresent;

        public MatrixWithSetItem(int numRows, int numCols, Func<MatrixPos, T> create, Func<T, bool> isPresent)
        {
            NumRows = numRows;
            NumCols = numCols;
            _create = create;
            _isPresent = isPresent;
        }

        public int NumRows { get; }

        public int NumCols { get; }

        public T GetItem(MatrixPos pos)
        {
            T item;
            return _items.TryGetValue(pos, out item) ? item : default(T);
        }

        public T GetOrCreateItem(MatrixPos pos)
        {
            T item;
            if (!_items.TryGetValue(pos, out item))
            {
                if (pos.Row < 1 || pos.Column < 1 || pos.Row > NumRows || pos.Column > NumCols)
                    throw new ArgumentOutOfRangeException("pos");
                item = _create(pos);
                _items.Add(pos, item);
            }
            return item;
        }

        public void SetItem(MatrixPos pos, T item)
        {
            _items[pos] = item;
        }

        public IEnumerable<T> Items
        {
            get { return _items.Values.Where(_isPresent); }
        }

        public IEnumerable<IItemWithMatrixPos<T>> ItemsInRangeWithPosition(MatrixRange range, MissingItemHandling missingItemHandling)
        {
            if (missingItemHandling == MissingItemHandling.SkipItem)
            {
                // A copy, so that the caller may set items while it walks.
                return _items.Where(pair => range.Contains(pair.Key) && _isPresent(pair.Value))
                    .Select(pair => (IItemWithMatrixPos<T>)new ItemWithMatrixPos<T>(pair.Key, pair.Value))
                    .ToList();
            }
            return range.Cells.Select(pos =>
            {
                T item;
                if (!_items.TryGetValue(pos, out item) || !_isPresent(item))
                    item = missingItemHandling == MissingItemHandling.NullItem ? default(T) : GetOrCreateItem(pos);
                return (IItemWithMatrixPos<T>)new ItemWithMatrixPos<T>(pos, item);
            });
        }
    }
}
