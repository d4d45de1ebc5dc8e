using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Reference
{
	/// <summary>
	/// Models a reference to an element in a structural model
	/// </summary>
	public interface IMatrixCellReference : IReference
	{
		/// <summary>
		/// The row and column flags say which part of the position stays fixed when the formula is
		/// copied.
		/// </summary>
		MatrixPos Position { get; }

		bool RowIsAbsolute { get; }
		bool ColumnIsAbsolute { get; }
	}
}
