/*
 * Declares a factory for reference objects, where each method takes the uniform id of the context
 * the reference is made in, plus the target's id.
 */
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Reference
{
  /// <summary>
  ///		Used to create IReference objects.
  /// </summary>
  public interface IReferenceCreator
	{
		IMatrixCellReference CreateMatrixCellReference(
			IUniformId context,
			IUniformId cell,
			bool rowAbs,
			bool colAbs
		);

		/// <summary>
		/// A range gets its sheet's id apart from the range itself, and an absolute flag for each
		/// corner's row and column.
		/// </summary>
		IMatrixRangeReference CreateRangeReference(
			IUniformId context,
			IUniformId sheet,
			MatrixRange range,
			bool row1Abs,
			bool col1Abs,
			bool row2Abs,
			bool col2Abs
		);

		IReference CreateIndirectReference(
			IUniformId context,
			IUniformId structuralElement
		);

		IReference CreateSimpleReference(
			IUniformId context,
			IUniformId structuralElement
		);
	}
}
