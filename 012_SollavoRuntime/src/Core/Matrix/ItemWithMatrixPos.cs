/*
 * Pairs an item with its matrix position, as adapters and extensions build when listing items.
 */
namespace Sollavo.Core.Matrix
{
    public class ItemWithMatrixPos<T> : IItemWithMatrixPos<T>
    {
        public ItemWithMatrixPos(MatrixPos position, T item)
        {
            Position = position;
            // Holds default(T) where a missing position is listed with NullItem.
            Item = item;
        }

        public MatrixPos Position { get; }
        public T Item { get; }
    }
}
