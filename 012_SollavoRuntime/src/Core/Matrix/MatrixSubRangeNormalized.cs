using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// A range of the inner matrix shown as a matrix of its own, numbered from 1: row 1, column 1
    /// is the range's upper left cell. Items are the inner matrix's own, so changes to them act on
    /// the inner matrix; a read-only view makes no items there.
    /// </summary>
    public class MatrixSubRangeNormalized<T> : IMatrix<T>
    {
        private readonly IMatrix<T> _inner;
        private readonly MatrixRange _range;
        private readonly bool _readOnly;

        public MatrixSubRangeNormalized(IMatrix<T> inner, MatrixRange range, bool readOnly)
        {
            _inner = inner;
            _range = range;
            _readOnly = readOnly;
        }

        public int NumRows { get { return _range.NumRows; } }

        public int NumCols { get { return _range.NumCols; } }

        /// <summary>
        /// The default where the position is outside the range.
        /// </summary>
        public T GetItem(MatrixPos pos)
        {
            return this.Extent().Contains(pos) ? _inner.GetItem(ToInner(pos)) : default(T);
        }

        public T GetOrCreateItem(MatrixPos pos)
        {
            if (_readOnly)
                throw new InvalidOperationException("The range is read-only");
            if (!this.Extent().Contains(pos))
                throw new ArgumentOutOfRangeException("pos");
            return _inner.GetOrCreateItem(ToInner(pos));
        }

        public IEnumerable<T> Items
        {
            get { return this.ItemsWithPosition().Select(item => item.Item); }
        }

        /// <summary>
        /// The part of the given range that lies inside this one.
        /// </summary>
        public IEnumerable<IItemWithMatrixPos<T>> ItemsInRangeWithPosition(MatrixRange range, MissingItemHandling missingItemHandling)
        {
            if (NumRows < 1 || NumCols < 1 || !range.Intersects(this.Extent()))
                return Enumerable.Empty<IItemWithMatrixPos<T>>();
            var inner = range.Intersection(this.Extent()).Offset(_range.Row1 - 1, _range.Column1 - 1);
            return _inner.ItemsInRangeWithPosition(inner, missingItemHandling)
                .Select(item => (IItemWithMatrixPos<T>)new ItemWithMatrixPos<T>(item.Position.Offset(1 - _range.Row1, 1 - _range.Column1), item.Item));
        }

        private MatrixPos ToInner(MatrixPos pos)
        {
            return pos.Offset(_range.Row1 - 1, _range.Column1 - 1);
        }
    }
}
