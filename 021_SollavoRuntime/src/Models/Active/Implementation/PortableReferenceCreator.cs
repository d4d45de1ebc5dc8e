/*
 * Singleton factory that builds the reference classes of this namespace from uniform ids; each
 * method builds its result from the arguments after context.
 */
using Sollavo.Core;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Models.Active.Implementation {
	public class PortableReferenceCreator : IReferenceCreator {
		/// <summary>
		/// The only instance, since the constructor is private.
		/// </summary>
		public static readonly IReferenceCreator Creator = new PortableReferenceCreator();

		private PortableReferenceCreator() {
		}
		public IMatrixCellReference CreateMatrixCellReference(IUniformId context, IUniformId cell, bool rowAbs, bool colAbs) {
			return new MatrixCellReference(cell, rowAbs, colAbs);
		}
		public IMatrixRangeReference CreateRangeReference(IUniformId context, IUniformId owner, MatrixRange range, bool row1Abs, bool col1Abs, bool row2Abs, bool col2Abs) {
			return new RangeReference(owner, range, row1Abs, col1Abs, row2Abs, col2Abs);
		}
		public IReference CreateIndirectReference(IUniformId context, IUniformId structuralElement) {
			// Indirect and simple references are the same class, told apart only by the
			// ReferenceType tag.
			return new SimpleReference(ReferenceType.Indirect, structuralElement);
		}
		public IReference CreateSimpleReference(IUniformId context, IUniformId structuralElement) {
			return new SimpleReference(ReferenceType.Simple, structuralElement);
		}

	}
}
