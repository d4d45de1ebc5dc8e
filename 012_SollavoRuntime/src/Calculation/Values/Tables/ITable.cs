using System.Collections.Generic;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Calculation.Values.Tables
{
    /// <summary>
    /// A table value: rows and columns of elements, numbered from 1.
    /// </summary>
    public interface ITable : IHasRowsAndColumns
    {
        IList<string> ColumnNames { get; }

        IRuntimeElement GetElement(int row, int column);
    }
}
