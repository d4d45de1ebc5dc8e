namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// Rows or columns of a matrix.
    /// </summary>
    public enum MatrixAxis
    {
        Row,
        Column
    }
}
