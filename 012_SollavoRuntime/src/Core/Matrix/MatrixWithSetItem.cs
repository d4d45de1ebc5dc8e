using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// A sparse grid of items by position.
    /// </summary>
    public interface IMatrix<T>
    {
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

        public MatrixWithSetItem(int width, int height, Func<MatrixPos, T> create, Func<T, bool> isPresent)
        {
            Width = width;
            Height = height;
            _create = create;
            _isPresent = isPresent;
        }

        public int Width { get; }

        public int Height { get; }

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
                if (pos.Row < 0 || pos.Column < 0 || pos.Row >= Height || pos.Column >= Width)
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
    }
}
