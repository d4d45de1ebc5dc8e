/*
 * Carries one serialisable update to a cell matrix: optional geometry changes and optional
 * per-cell presentation changes, serialised in that order. ItemChanges turns the flat cell list
 * into a full-sheet matrix keyed by each entry's CellPosition. Empty resets both parts and returns
 * the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;


namespace Sollavo.Runtime.Presentation.Delta
{
    [DataContract]
    public class MatrixCellDelta : IValueMatrixDelta<MatrixCellPresentationDelta>
    {
        [DataMember(Order = 1)]
        public Optional<ValueMatrixGeometryDelta[]> GeometryChanges { get; set; }
        [DataMember(Order = 2)]
        public Optional<MatrixCellPresentationDelta[]> CellChanges { get; set; }

        [IgnoreDataMember]
        public IMatrix<MatrixCellPresentationDelta> ItemChanges
        {
            get
            {
                // Rebuilt from CellChanges on each read and ignored for serialisation, since
                // CellChanges already carries the same entries.
                return CellChanges.Value.ToMatrix(mcd => mcd.CellPosition, Sollavo.Runtime.Structure.Forms.Common.SpreadsheetConstants.FullSheet);
            }
        }

        public void AddGeometryChange(ValueMatrixGeometryDelta change)
        {
            throw new InvalidOperationException();
        }

        public MatrixCellDelta Empty()
        {
            GeometryChanges = Optional<ValueMatrixGeometryDelta[]>.Empty;
            CellChanges = Optional<MatrixCellPresentationDelta[]>.Empty;
            // Returning this lets a new instance be cleared in one expression, e.g. new
            // MatrixCellDelta().Empty().
            return this;
        }

        [IgnoreDataMember]
        IEnumerable<ValueMatrixGeometryDelta> IValueMatrixDelta<MatrixCellPresentationDelta>.GeometryChanges
        {
            // A null property, as on an instance never passed through Empty, reads as an empty
            // sequence.
            get { return GeometryChanges != null ? GeometryChanges.Value : Enumerable.Empty<ValueMatrixGeometryDelta>(); }
        }
    }
}
