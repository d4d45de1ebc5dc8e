using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Forms.StructuralModel;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Transformation
{
    /// <summary>
    /// Cell and range references of the engine: a pool has no grid, so a cell such as A1 names the
    /// pool entry called "A1", and a range names the entries called after each of its cells.
    /// </summary>
    public partial class EvaluationEngineParsingHost
    {
        private IReference CreateLocalCellReference(INavigableByUniformId context, AstLocalCellReference astReference, bool forcePortable)
        {
            return new PoolCellReference(_engine.CreateReferenceUniformId(context, astReference.Cell.Position.ToString(false, false)), astReference.Cell);
        }

        private IReference CreateExplicitCellReference(INavigableByUniformId context, AstCellReference astReference, bool forcePortable)
        {
            return new PoolCellReference(_engine.CreateExplicitReferenceUniformId(context, astReference.FormOrSheet, astReference.Cell.Position.ToString(false, false)), astReference.Cell);
        }

        /// <summary>
        /// A cell reference to the pool entry named after the cell: the engine reads the entry by
        /// its id, the unparser writes the cell with the $ it was parsed with.
        /// </summary>
        private class PoolCellReference : IMatrixCellReference
        {
            public PoolCellReference(IUniformId entry, CellPosWithAboluteInformation cell)
            {
                ReferenceUniformId = entry;
                Position = cell.Position;
                RowIsAbsolute = cell.RowIsAbsolute;
                ColumnIsAbsolute = cell.ColumnIsAbsolute;
            }

            public ReferenceType ReferenceType => ReferenceType.MatrixCell;
            public IUniformId ReferenceUniformId { get; }
            public MatrixPos Position { get; }
            public bool RowIsAbsolute { get; }
            public bool ColumnIsAbsolute { get; }
        }

        private IReference CreateLocalRangeReference(INavigableByUniformId context, AstLocalRangeReference astReference, bool forcePortable)
        {
            var pool = _engine.CreateReferenceUniformId(context, astReference.Cell1.Position.ToString(false, false)).Parent;
            return _referenceCreator.CreateRangeReference(context.UniformId, pool, astReference.Position,
                astReference.Cell1.RowIsAbsolute, astReference.Cell1.ColumnIsAbsolute, astReference.Cell2.RowIsAbsolute, astReference.Cell2.ColumnIsAbsolute);
        }

        private IReference CreateExplicitRangeReference(INavigableByUniformId context, AstRangeReference astReference, bool forcePortable)
        {
            var pool = _engine.CreateExplicitReferenceUniformId(context, astReference.FormOrSheet, astReference.Cell1.Position.ToString(false, false)).Parent;
            return _referenceCreator.CreateRangeReference(context.UniformId, pool, astReference.Position,
                astReference.Cell1.RowIsAbsolute, astReference.Cell1.ColumnIsAbsolute, astReference.Cell2.RowIsAbsolute, astReference.Cell2.ColumnIsAbsolute);
        }
    }
}
