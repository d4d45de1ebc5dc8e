/*
 * An immutable reference to a rectangular cell range on one sheet. It is identified by the sheet's
 * uniform id, a MatrixRange and four absolute flags. PortableReferenceCreator builds it. The sheet
 * id is stored as given, while the cell and simple references make a portable copy.
 */
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Structure.Forms.Active.Standard
{
	internal class InternalMatrixRangeReference : IMatrixRangeReference
	{
		private readonly IUniformId _sheetUniformId;
		private readonly MatrixRange _range;
		/// <summary>
		/// The Row1/Col1 flags pair with the range's first corner and Row2/Col2 with its second, in
		/// the order Range.ToString takes them.
		/// </summary>
		private readonly bool _row1Abs;
		private readonly bool _col1Abs;
		private readonly bool _row2Abs;
		private readonly bool _col2Abs;

		public InternalMatrixRangeReference(IUniformId sheetUniformId, MatrixRange range, bool row1Abs, bool col1Abs, bool row2Abs, bool col2Abs)
		{
			_sheetUniformId = sheetUniformId;
			_range = range;
			_row1Abs = row1Abs;
			_col1Abs = col1Abs;
			_row2Abs = row2Abs;
			_col2Abs = col2Abs;
		}

		public MatrixRange Range
		{
			get { return _range; }
		}
		public bool Row1IsAbsolute
		{
			get { return _row1Abs; }
		}

		public bool Column1IsAbsolute
		{
			get { return _col1Abs; }
		}

		public bool Row2IsAbsolute
		{
			get { return _row2Abs; }
		}

		public bool Column2IsAbsolute
		{
			get { return _col2Abs; }
		}

		public ReferenceType ReferenceType
		{
			get { return ReferenceType.MatrixRangeReference; }
		}

		public IUniformId ReferenceUniformId
		{
			get { return _sheetUniformId; }
		}

		/// <summary>
		/// Debug text built from the sheet name resolved from the stored id and the range formatted
		/// with all four absolute flags.
		/// </summary>
		public override string ToString()
		{
			return "RangeReference: Sheet = " + _sheetUniformId.GetSheetName() + " Pos = " + Range.ToString(Row1IsAbsolute, Column1IsAbsolute, Row2IsAbsolute, Column2IsAbsolute);
		}
	}
}
