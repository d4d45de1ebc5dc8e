using Sollavo.Runtime.Calculation.ValueArray;

namespace Sollavo.Runtime.Calculation.Values.Services
{
    /// <summary>
    /// Creates the data arrays of a formset; the calculation engine supplies it.
    /// </summary>
    public interface IArrayCreator
    {
        ICellDataArray CreateDataArray(int numRows, int numCols);

        ICellDataArray CreateCellDataArray(int numRows, int numCols);
    }
}
