/*
 * Describes any object that has a row count and a column count, such as a matrix.
 */
namespace Sollavo.Core.Matrix
{
    public interface IHasRowsAndColumns
    {
        int NumRows { get; }
        int NumCols { get; }
    }
}
