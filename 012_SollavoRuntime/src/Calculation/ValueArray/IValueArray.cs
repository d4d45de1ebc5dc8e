using System.Collections.Generic;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Calculation.ValueArray
{
    /// <summary>
    /// A table of values with named columns, rows and columns from 1, held by the container whose
    /// id it gives.
    /// </summary>
    public interface IValueArray
    {
        int NumRows { get; }

        MatrixRange Range { get; }

        IList<string> ColumnNames { get; }

        /// <summary>
        /// The container the array is kept in; an array made from other values has none.
        /// </summary>
        IUniformId ContainerUniformId { get; }

        /// <summary>
        /// Whether the array holds its own data, rather than showing others' values.
        /// </summary>
        bool IsPrimaryDataArray { get; }

        IRowAssociations RowAssociations { get; }

        RawValue GetItem(MatrixPos position);

        void SetItem(MatrixPos position, RawValue value);

        /// <summary>
        /// Gives the array its row count and column names, emptied.
        /// </summary>
        void Initialize(int numRows, IList<string> columnNames);

        void InsertRows(int row, int count);

        void DeleteRows(int row, int count);
    }
}
