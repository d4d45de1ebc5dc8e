/*
 * An immutable reference to a single matrix cell with row and column absolute flags. Both
 * constructors store a portable uniform id, either taken from an existing cell id or built from an
 * owner id plus a MatrixCell segment at the given position. Position is decoded from that id's
 * Segment rather than stored separately.
 */
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Active.Standard
{
	internal class MatrixCellReference : IMatrixCellReference
	{
		private readonly bool _rowAbs;
		private readonly bool _colAbs;
		private readonly IUniformId _uniformId;

		public MatrixCellReference(IUniformId cellUniformId, bool rowAbs, bool colAbs)
		{
			_rowAbs = rowAbs;
			_colAbs = colAbs;
			_uniformId = cellUniformId.CreatePortableId();
		}

		/// <summary>
		/// Used when only the owner and a MatrixPos are known; the position is encoded into the new
		/// id on the MatrixCell axis.
		/// </summary>
		public MatrixCellReference(IUniformId ownerUniformId, MatrixPos location, bool rowAbs, bool colAbs)
		{
			_rowAbs = rowAbs;
			_colAbs = colAbs;
			_uniformId = ownerUniformId.CreatePortableId(FormsetUniformIdAxis.MatrixCell, location);
		}

		/// <summary>
		/// Decoded on every read, so it always agrees with ReferenceUniformId.
		/// </summary>
		public MatrixPos Position
		{
			get { return _uniformId.Segment.GetValue<MatrixPos>(); }
		}

		public bool RowIsAbsolute
		{
			get { return _rowAbs; }
		}

		public bool ColumnIsAbsolute
		{
			get { return _colAbs; }
		}

		public ReferenceType ReferenceType
		{
			get { return ReferenceType.MatrixCellReference; }
		}

		public IUniformId ReferenceUniformId
		{
			get { return _uniformId; }
		}

		public override string ToString()
		{
			return "MatrixCellRef: Sheet = " + _uniformId.GetSheetName() + " Pos = " + Position.ToString(this.RowIsAbsolute, this.ColumnIsAbsolute);
		}
	}
}
