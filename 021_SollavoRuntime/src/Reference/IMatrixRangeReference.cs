using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Reference
{
	/// <summary>
	/// Models a reference to an element in a structural model
	/// </summary>
	public interface IMatrixRangeReference : IReference
	{
		/// <summary>
		/// Each corner keeps its own absolute flags.
		/// </summary>
		MatrixRange Range { get; }

		bool Row1IsAbsolute { get; }
		bool Column1IsAbsolute { get; }
		bool Row2IsAbsolute { get; }
		bool Column2IsAbsolute { get; }
	}
}
