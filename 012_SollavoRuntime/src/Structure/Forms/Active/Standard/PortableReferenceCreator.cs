/*
 * A stateless singleton that builds reference objects for the calculation layer. Every method
 * ignores the context id, so each result depends only on the target id, range and flags.
 */
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Reference;

namespace Sollavo.Runtime.Structure.Forms.Active.Standard
{
	public class PortableReferenceCreator : IReferenceCreator
	{
		/// <summary>
		/// Shared instance; the private constructor leaves this as the only way to obtain one.
		/// </summary>
		public static readonly IReferenceCreator Creator = new PortableReferenceCreator();

		private PortableReferenceCreator()
		{
		}

		public IMatrixCellReference CreateMatrixCellReference(IUniformId context, IUniformId cell, bool rowAbs, bool colAbs)
		{
			return new MatrixCellReference(cell, rowAbs, colAbs);
		}

		/// <summary>
		/// The owner id is stored unchanged as the range's sheet id.
		/// </summary>
		public IMatrixRangeReference CreateRangeReference(IUniformId context, IUniformId owner, MatrixRange range, bool row1Abs, bool col1Abs, bool row2Abs, bool col2Abs)
		{
			return new InternalMatrixRangeReference(owner, range, row1Abs, col1Abs, row2Abs, col2Abs);
		}

		/// <summary>
		/// Indirect and simple references share the SimpleReference class and differ only by their
		/// ReferenceType tag.
		/// </summary>
		public IReference CreateIndirectReference(IUniformId context, IUniformId structuralElement)
		{
			return new SimpleReference(ReferenceType.IndirectReference, structuralElement);
		}

		public IReference CreateSimpleReference(IUniformId context, IUniformId structuralElement)
		{
			return new SimpleReference(ReferenceType.SimpleReference, structuralElement);
		}
	}
}
