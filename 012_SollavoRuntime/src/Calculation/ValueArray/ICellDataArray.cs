using System.Collections.Generic;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Calculation.ValueArray
{
    /// <summary>
    /// A table of cell data with named columns, rows and columns from 1.
    /// </summary>
    public interface ICellDataArray
    {
        int NumRows { get; }

        int NumCols { get; }

        IList<string> ColumnNames { get; }

        void SetColumnName(int col, string name);

        bool HasOverrides { get; }

        bool IsPrimaryDataArray { get; }

        /// <summary>
        /// The container the array is kept in.
        /// </summary>
        IUniformId ContainerUniformId { get; }

        ICellData GetItem(MatrixPos pos);

        ICellData GetOrCreateItem(MatrixPos pos, out bool created);
    }
}
