namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// An item of a matrix with its position.
    /// </summary>
    public interface IItemWithMatrixPos<out T>
    {
        MatrixPos Position { get; }
        T Item { get; }
    }
}
