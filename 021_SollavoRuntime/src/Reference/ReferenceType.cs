namespace Sollavo.Runtime.Reference
{
	/// <summary>
	/// The type of reference, these map onto reference concrete classes in Frms
	/// </summary>
	/// <remarks>
	/// The formula parsers will understand names and references based on positions
	/// as interchangeable. The parser takes a decision as to whether to use
	/// a name or a reference and the sttus it forms the objects.
	/// </remarks>
	public enum ReferenceType
	{
		Unknown = 0,
		/// <summary>
		/// Numbering starts at 1, so a zero value is no valid type.
		/// </summary>
		Simple = 1,
		Indirect = 2,
		MatrixCell = 3,
		MatrixRange = 4,
		// The names the forms runtime gives the same kinds.
		SimpleLocal = Simple,
		SimpleMatrixCell = MatrixCell,
		SimpleMatrixRange = MatrixRange,
		CalculationCellName = Simple,
		SymbolName = Indirect,
		Name = Simple,
		Relative = Simple,
		Absolute = Indirect,
		Cell = MatrixCell,
		Range = MatrixRange,
		SheetCell = MatrixCell,
		SheetCellRange = MatrixRange,
		MatrixRangeReference = MatrixRange,
		// The forms UI's navigation names: a value reference stands for no cell, a matrix one
		// for a matrix cell.
		Value = Unknown,
		Matrix = MatrixCell,
	}
}
