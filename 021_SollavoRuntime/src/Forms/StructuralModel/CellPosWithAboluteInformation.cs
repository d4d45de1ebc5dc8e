/*
 * Packs a cell row and column, each with an absolute-or-relative marker, into two uints. The top
 * bit is set for a relative coordinate and the low 31 bits hold the number. Getters mask the flag
 * off, while setters and Offset keep it. ToString renders an A1-style reference with the markers.
 */
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Forms.StructuralModel
{
	public struct CellPosWithAboluteInformation
	{
		/// <summary>
		/// Set means relative and clear means absolute, so a default-constructed value reads as
		/// absolute row 0, column 0.
		/// </summary>
		private const uint RelativeReferenceFlag = 0x80000000;
		private const uint NumMask = 0x7FFFFFFF;

		private uint _rowAndAbsFlag;
		private uint _colAndAbsFlag;

		public CellPosWithAboluteInformation(MatrixPos pos, bool rowAbs, bool colAbs)
		{
			// Example: row 5 relative gives 5 | int.MinValue, stored as 0x80000005; Row then
			// returns 5 and RowIsAbsolute returns false.
			_rowAndAbsFlag = (uint)(pos.Row | (rowAbs ? 0 : int.MinValue));
			_colAndAbsFlag = (uint)(pos.Column | (colAbs ? 0 : int.MinValue));
		}
		public CellPosWithAboluteInformation(int row, bool rowAbs, int col, bool colAbs)
		{
			_rowAndAbsFlag = (uint)(row | (rowAbs ? 0 : int.MinValue));
			_colAndAbsFlag = (uint)(col | (colAbs ? 0 : int.MinValue));
		}

		public int Row
		{
			get { return (int)_rowAndAbsFlag & int.MaxValue; }
			// Keeps only the existing flag bit and ORs in the new number, so changing the row
			// never changes whether it is absolute.
			set { _rowAndAbsFlag = (_rowAndAbsFlag & RelativeReferenceFlag) | (uint)value; }
		}
		public int Column
		{
			get { return (int)_colAndAbsFlag & int.MaxValue; }
			set { _colAndAbsFlag = (_colAndAbsFlag & RelativeReferenceFlag) | (uint)value; }
		}
		public bool RowIsAbsolute
		{
			get { return (_rowAndAbsFlag & RelativeReferenceFlag) == 0; }
			set
			{
				if (value)
				{
					_rowAndAbsFlag &= NumMask;
				}
				else
				{
					_rowAndAbsFlag |= RelativeReferenceFlag;
				}
			}
		}
		public bool ColumnIsAbsolute
		{
			get { return (_colAndAbsFlag & RelativeReferenceFlag) == 0; }
			set
			{
				if (value)
				{
					_colAndAbsFlag &= NumMask;
				}
				else
				{
					_colAndAbsFlag |= RelativeReferenceFlag;
				}
			}
		}

		public MatrixPos Position
		{
			get { return MatrixPos.From(Row, Column); }
		}

		public static implicit operator MatrixPos(CellPosWithAboluteInformation cell)
		{
			return new MatrixPos(cell.Row, cell.Column);
		}

		public override string ToString()
		{
			return MatrixReferenceParser.A1Reference(RowIsAbsolute, Row, ColumnIsAbsolute, Column);
		}

		public CellPosWithAboluteInformation Offset(int rowOffset, int colOffset)
		{
			// Shifts the numbers but carries each flag across with no range check; for example,
			// relative B2 offset by (1,1) gives relative C3. Use Invalid to detect results below
			// 1.
			return new CellPosWithAboluteInformation
			{
				_rowAndAbsFlag = (uint)(Row + rowOffset) | (_rowAndAbsFlag & RelativeReferenceFlag),
				_colAndAbsFlag = (uint)(Column + colOffset) | (_colAndAbsFlag & RelativeReferenceFlag),
			};

		}

		public bool Invalid
		{
			// Rows and columns are 1-based here, so a zero or negative result of Offset counts as
			// invalid.
			get { return Row < 1 || Column < 1; }
		}

		public static CellPosWithAboluteInformation Create(MatrixPos pos, bool rowAbs = true, bool colAbs = true)
		{
			return new CellPosWithAboluteInformation(pos, rowAbs, colAbs);
		}
	}
}
