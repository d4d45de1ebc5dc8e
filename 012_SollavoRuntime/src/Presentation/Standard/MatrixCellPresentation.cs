/*
 * Presents one ordinary cell of a grid sheet at a fixed position. Row and column formats are
 * looked up from the sheet on every access, so they follow later sheet changes. By default a cell
 * is not merged and its merged range is just itself; those members are virtual so the merged head
 * cell can override them. Its Id is the position.
 */
using System.Diagnostics;
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Presentation.Standard
{
    [DebuggerDisplay("Cell: {CellPosition}")]
    public class MatrixCellPresentation : CellPresentation<MatrixPos>, IMatrixCellPresentation
    {
        readonly MatrixPos _position;

        public MatrixCellPresentation(ISheetPresentation sheet, MatrixPos position) 
            : base(sheet)
        { _position = position; }

        /// <summary>
        /// Looked up per call, keyed by this cell's column.
        /// </summary>
        public ColFormat Column {
            get { return Sheet.ColFormats.GetFormat(CellPosition.Column); }
        }

        public RowFormat Row {
            get { return Sheet.RowFormats.GetFormat(CellPosition.Row); }
        }

        public MatrixPos CellPosition {
            get { return _position; }
        }

        public virtual bool IsMerged {
            get { return false; }
        }

        public virtual bool IsMergedHead {
            get { return false; }
        }

        /// <summary>
        /// A new single-cell range each call, so callers can treat merged and unmerged cells alike.
        /// </summary>
        public virtual MatrixRange MergedRange {
            get { return new MatrixRange(_position); } 
        }

        protected override UniformIdAxis GetUniformIdAxis()
        { return FormsetUniformIdAxis.MatrixCell; }

        public override MatrixPos Id
        { get { return _position; } }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            throw new System.NotImplementedException();
        }
    }
}
