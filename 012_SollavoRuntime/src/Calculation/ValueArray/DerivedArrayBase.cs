using System;
using System.Collections.Generic;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Calculation.ValueArray
{
    /// <summary>
    /// The base of an array made from other values (a sheet range, say): it is held by no
    /// container, holds no data of its own, and refuses edits.
    /// </summary>
    public abstract class DerivedArrayBase : IValueArray
    {
        public abstract int NumRows { get; }

        public abstract int NumCols { get; }

        public abstract MatrixRange Range { get; }

        public abstract IList<string> ColumnNames { get; }

        public abstract IRowAssociations RowAssociations { get; }

        public abstract IEnumerable<RawValue> Items { get; }

        /// <summary>
        /// The column's number, from 1, or what the array gives for a name it lacks.
        /// </summary>
        public abstract int FindColumn(string name);

        public abstract RawValue GetItem(MatrixPos position);

        public abstract IEnumerable<RawValue> ItemsInRange(MatrixRange subRange);

        public abstract IEnumerable<IItemWithMatrixPos<RawValue>> ItemsWithPosition(MissingItemHandling missingItemHandling);

        public abstract IEnumerable<IItemWithMatrixPos<RawValue>> ItemsInRangeWithPosition(MatrixRange subRange, MissingItemHandling missingItemHandling);

        public IUniformId ContainerUniformId => null;

        public bool IsPrimaryDataArray => false;

        public void SetItem(MatrixPos position, RawValue value) => throw ReadOnly();

        public void Initialize(int numRows, IList<string> columnNames) => throw ReadOnly();

        public void InsertRows(int row, int count) => throw ReadOnly();

        public void DeleteRows(int row, int count) => throw ReadOnly();

        private Exception ReadOnly() => new InvalidOperationException(GetType().Name + " shows other values and cannot be changed");
    }
}
