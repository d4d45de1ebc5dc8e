/*
 * Holds a rectangular matrix range with an absolute flag for the row and column of each of its two
 * corners, tied to the uniform id of its owning sheet. All state is set in the constructor and
 * only read afterwards.
 */
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Models.Active.Implementation {
	internal class RangeReference : IMatrixRangeReference {
		#region Private Attributes
		
		private readonly IUniformId _sheetUniformId;
		private readonly MatrixRange _range;
		private readonly bool _row1Abs;
		private readonly bool _col1Abs;
		private readonly bool _row2Abs;
		private readonly bool _col2Abs;
		
		#endregion

		public RangeReference(IUniformId sheetUniformId, MatrixRange range, bool row1Abs, bool col1Abs, bool row2Abs, bool col2Abs) {
			// Unlike the cell and simple references, the owner id is kept as given and not passed
			// through CreatePortableId.
			_sheetUniformId = sheetUniformId;
			_range = range;
			_row1Abs = row1Abs;
			_col1Abs = col1Abs;
			_row2Abs = row2Abs;
			_col2Abs = col2Abs;
		}

		#region public Methods

		public MatrixRange Range {
			get {
				return _range;
			}
		}

		#endregion

		#region IMatrixRangeReference Members


		public bool Row1IsAbsolute {
			get {
				return _row1Abs;
			}
		}

		public bool Column1IsAbsolute {
			get {
				return _col1Abs;
			}
		}

		public bool Row2IsAbsolute {
			get {
				return _row2Abs;
			}
		}

		public bool Column2IsAbsolute {
			get {
				return _col2Abs;
			}
		}

		#endregion

		#region IReference Members

		public ReferenceType ReferenceType {
			get {
				return ReferenceType.MatrixRange;
			}
		}

		/// <summary>
		/// Returns the owning sheet's id; the cells themselves come from Range.
		/// </summary>
		public IUniformId ReferenceUniformId {
			get {
				return _sheetUniformId;
			}
		}

		#endregion
	}
}
