/*
 * Pairs two flagged cell positions as the corners of a range. It is built from a MatrixRange plus
 * flags, or parsed from a reference string, and converts back to a MatrixRange by dropping the
 * flags.
 */
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Forms.StructuralModel
{
	public struct CellRangeWithAbsoluteInformation : IHasRowsAndColumns
	{
		public CellPosWithAboluteInformation Cell1;
		public CellPosWithAboluteInformation Cell2;

		public CellRangeWithAbsoluteInformation(MatrixRange range, bool row1Abs = true, bool col1Abs = true, bool row2Abs = true, bool col2Abs = true)
		{
			Cell1 = new CellPosWithAboluteInformation(range.Cell1, row1Abs, col1Abs);
			Cell2 = new CellPosWithAboluteInformation(range.Cell2, row2Abs, col2Abs);
		}

		public CellRangeWithAbsoluteInformation(string refString)
		{
			MatrixRange range = default(MatrixRange);
			bool row1Abs = false, col1Abs = false, row2Abs = false, col2Abs = false;

			// The parser fills the range and all four absolute flags from the text; each corner is
			// then rebuilt from its row and column with its own flags.
			MatrixReferenceParser.StringToRef(refString, out range, out row1Abs, out col1Abs, out row2Abs, out col2Abs, true);
			Cell1 = new CellPosWithAboluteInformation(range.Row1, row1Abs, range.Column1, col1Abs);
			Cell2 = new CellPosWithAboluteInformation(range.Row2, row2Abs, range.Column2, col2Abs);
		}

		public int NumRows
		{
			// Counts inclusively, so rows 2 to 5 give 5 - 2 + 1 = 4. Assumes Cell1 is the top
			// corner; otherwise the count is zero or negative.
			get { return Cell2.Row - Cell1.Row + 1; }
		}

		public int NumCols
		{
			get { return Cell2.Column - Cell1.Column + 1; }
		}

		public MatrixRange Position
		{
			// Each corner goes through the implicit MatrixPos conversion, which drops the absolute
			// flags.
			get { return new MatrixRange { Cell1 = Cell1, Cell2 = Cell2 }; }
		}

		public static implicit operator MatrixRange(CellRangeWithAbsoluteInformation cellRange)
		{
			return new MatrixRange { Cell1 = cellRange.Cell1, Cell2 = cellRange.Cell2 };
		}

		public override string ToString()
		{
			// Each corner formats itself with its own markers, and the two are joined by a colon.
			return Cell1 + ":" + Cell2;
		}
	}
}
