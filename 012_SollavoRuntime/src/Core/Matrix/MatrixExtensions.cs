using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Matrix
{
    public static class MatrixExtensions
    {
        extension<T>(IMatrix<T> matrix)
        {
            /// <summary>
            /// The whole matrix, 1-based, as Extent gives it.
            /// </summary>
            public MatrixRange Range => matrix.Extent();
        }

        /// <summary>
        /// The item at the position; with createIfNotFound one is made where none is.
        /// </summary>
        public static T GetItem<T>(this IMatrix<T> matrix, MatrixPos pos, bool createIfNotFound)
        {
            return createIfNotFound ? matrix.GetOrCreateItem(pos) : matrix.GetItem(pos);
        }

        public static T GetItem<T>(this IMatrix<T> matrix, int row, int column, bool createIfNotFound)
        {
            return matrix.GetItem(new MatrixPos(row, column), createIfNotFound);
        }

        /// <summary>
        /// The item at the position, made when none is there; created tells whether it was.
        /// </summary>
        public static T GetOrCreateItem<T>(this IMatrix<T> matrix, MatrixPos pos, out bool created)
        {
            var item = matrix.GetItem(pos);
            created = item == null;
            return created ? matrix.GetOrCreateItem(pos) : item;
        }

        /// <summary>
        /// Makes an item in this matrix at each position of the source's items (and, unless
        /// skipMissing, at each position of the source without one) and hands it with the source
        /// item to copy, which fills it in place; what copy returns is not used.
        /// </summary>
        public static void CopyFrom<T>(this IMatrix<T> matrix, IMatrix<T> source, bool skipMissing, Func<MatrixPos, T, T, T> copy)
        {
            var missing = skipMissing ? MissingItemHandling.SkipItem : MissingItemHandling.NullItem;
            foreach (var sourceItem in source.ItemsWithPosition(missing).ToList())
                copy(sourceItem.Position, matrix.GetOrCreateItem(sourceItem.Position), sourceItem.Item);
        }

        /// <summary>
        /// The whole matrix, 1-based.
        /// </summary>
        public static MatrixRange Extent<T>(this IMatrix<T> matrix)
        {
            return new MatrixRange(1, 1, matrix.NumRows, matrix.NumCols);
        }

        /// <summary>
        /// The present items of the range, row by row.
        /// </summary>
        public static IEnumerable<T> ItemsInRange<T>(this IMatrix<T> matrix, MatrixRange range)
        {
            return matrix.ItemsInRangeWithPosition(range, MissingItemHandling.SkipItem).Select(item => item.Item);
        }

        /// <summary>
        /// The items of the whole matrix with their positions; by default only the present ones.
        /// </summary>
        public static IEnumerable<IItemWithMatrixPos<T>> ItemsWithPosition<T>(this IMatrix<T> matrix, MissingItemHandling missingItemHandling = MissingItemHandling.SkipItem)
        {
            return matrix.ItemsInRangeWithPosition(matrix.Extent(), missingItemHandling);
        }

        /// <summary>
        /// Pairs the items of two matrices by position, row by row. With intersection only the
        /// positions where both hold an item come; else every position where either does, and the
        /// handling of the side without an item says what it gives (SkipItem leaves the pair out).
        /// </summary>
        public static IEnumerable<Tuple<IItemWithMatrixPos<T1>, IItemWithMatrixPos<T2>>> Zipper<T1, T2>(
            bool intersection,
            IMatrix<T1> matrix1, MissingItemHandling missingItemHandling1,
            IMatrix<T2> matrix2, MissingItemHandling missingItemHandling2)
        {
            var items1 = matrix1.ItemsWithPosition().ToDictionary(item => item.Position);
            var items2 = matrix2.ItemsWithPosition().ToDictionary(item => item.Position);
            var positions = intersection
                ? items1.Keys.Where(items2.ContainsKey)
                : items1.Keys.Union(items2.Keys);
            foreach (var pos in positions.OrderBy(pos => pos.Row).ThenBy(pos => pos.Column).ToList())
            {
                var item1 = Find(matrix1, items1, pos, missingItemHandling1);
                var item2 = Find(matrix2, items2, pos, missingItemHandling2);
                if (item1 != null && item2 != null)
                    yield return Tuple.Create(item1, item2);
            }
        }

        /// <summary>
        /// Whether both matrices hold items at the same positions, and equal ones.
        /// </summary>
        public static bool IsEqualTo<T>(this IMatrix<T> left, IMatrix<T> right, Func<T, T, bool> equal)
        {
            var leftItems = left.ItemsWithPosition().ToList();
            var rightItems = right.ItemsWithPosition().ToList();
            if (leftItems.Count != rightItems.Count)
                return false;
            return leftItems.Zip(rightItems, (l, r) => l.Position == r.Position && equal(l.Item, r.Item)).All(same => same);
        }

        /// <summary>
        /// A matrix over the extent holding each item at the position it gives.
        /// </summary>
        public static IMatrix<T> ToMatrix<T>(this IEnumerable<T> items, Func<T, MatrixPos> position, MatrixRange extent)
        {
            var matrix = new MatrixWithSetItem<T>(extent.Row2, extent.Column2,
                pos => { throw new InvalidOperationException(); }, item => item != null);
            foreach (var item in items)
                matrix.SetItem(position(item), item);
            return matrix;
        }

        private static IItemWithMatrixPos<T> Find<T>(IMatrix<T> matrix, Dictionary<MatrixPos, IItemWithMatrixPos<T>> items, MatrixPos pos, MissingItemHandling missingItemHandling)
        {
            IItemWithMatrixPos<T> item;
            if (items.TryGetValue(pos, out item))
                return item;
            switch (missingItemHandling)
            {
                case MissingItemHandling.SkipItem:
                    return null;
                case MissingItemHandling.NullItem:
                    return new ItemWithMatrixPos<T>(pos, default(T));
                default:
                    return new ItemWithMatrixPos<T>(pos, matrix.GetOrCreateItem(pos));
            }
        }
    }
}
