namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// A step from a matrix position to its neighbour. Up and Down are Above and Below.
    /// </summary>
    public enum MatrixDirection
    {
        Left,
        Right,
        Above,
        Below,
        Up = Above,
        Down = Below
    }
}
