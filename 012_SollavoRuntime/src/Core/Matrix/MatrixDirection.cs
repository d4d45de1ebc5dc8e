namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// A step from a matrix position to its neighbour.
    /// </summary>
    public enum MatrixDirection
    {
        Left,
        Right,
        Above,
        Below
    }
}
