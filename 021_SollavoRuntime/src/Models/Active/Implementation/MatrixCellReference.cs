/*
 * Points at one matrix cell through a portable copy of the cell's uniform id, with row and column
 * absolute flags. The position is read back from that id rather than stored, and the flags only
 * shape how the position is printed.
 */
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Models.Active.Implementation {
	internal class MatrixCellReference : IMatrixCellReference {
		#region Private Attributes

		private readonly bool _rowAbs;
		private readonly bool _colAbs;
		private readonly IUniformId _uniformId;

		#endregion

		public MatrixCellReference(IUniformId cellUniformId, bool rowAbs, bool colAbs) {
			_rowAbs = rowAbs;
			_colAbs = colAbs;
			// The id is converted once here, so ReferenceUniformId and Position both read the
			// portable copy.
			_uniformId = cellUniformId.CreatePortableId();
		}

		#region Public Methods

		public MatrixPos Position {
			get {
				return _uniformId.Segment.GetValue<MatrixPos>();
			}
		}

		#endregion

		#region IMatrixCellReference Members


		public bool RowIsAbsolute {
			get {
				return _rowAbs;
			}
		}

		public bool ColumnIsAbsolute {
			get {
				return _colAbs;
			}
		}

		#endregion

		#region IReference Members

		public ReferenceType ReferenceType {
			get {
				return ReferenceType.MatrixCell;
			}
		}

		public IUniformId ReferenceUniformId {
			get {
				return _uniformId;
			}
		}

		#endregion

		public override string ToString() {
			// The cell id's parent segment is its sheet.
			return "MatrixCellRef: Sheet = " + _uniformId.Parent?.Segment.Value + " Pos = " + Position.ToString(RowIsAbsolute, ColumnIsAbsolute);
		}
	}
}
