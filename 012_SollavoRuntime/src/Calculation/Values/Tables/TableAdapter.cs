using System.Collections.Generic;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Calculation.ValueArray;

namespace Sollavo.Runtime.Calculation.Values.Tables
{
    /// <summary>
    /// A table over an array of cell data: the element at a row and column is the array's cell
    /// data at that position (null data is still wrapped).
    /// </summary>
    public class TableAdapter : ITable
    {
        private readonly ICellDataArray _array;

        public TableAdapter(ICellDataArray array)
        {
            _array = array;
        }

        public int NumRows
        {
            get { return _array.NumRows; }
        }

        public int NumCols
        {
            get { return _array.NumCols; }
        }

        public IList<string> ColumnNames
        {
            get { return _array.ColumnNames; }
        }

        public IRuntimeElement GetElement(int row, int column)
        {
            return new RuntimeElementAdapter(_array.GetItem(new MatrixPos(row, column)));
        }
    }
}
