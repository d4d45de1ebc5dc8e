// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): makes
// the references of the formulas of an in-memory active formset.
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Models.Active.Implementation;
using Sollavo.Runtime.Reference;

namespace ActiveFormsEngine
{
    /// <summary>
    /// Cell, range and simple references are portable ones. An indirect reference (a name) reaches
    /// its target through the element of its id, as the formula language follows it: the target of
    /// the formset's name of that id, looked up when it is read; else (a name the formset does not
    /// have, or an id relative to the formula) a simple reference to the id itself, which the
    /// resolver reads in the context of the formula.
    /// </summary>
    internal class ActiveReferenceCreator : IReferenceCreator
    {
        private static readonly IReferenceCreator Portable = PortableReferenceCreator.Creator;
        private readonly INavigableByUniformId _formset;

        internal ActiveReferenceCreator(INavigableByUniformId formset)
        {
            _formset = formset;
        }

        public IMatrixCellReference CreateMatrixCellReference(IUniformId context, IUniformId cell, bool rowAbs, bool colAbs)
            => Portable.CreateMatrixCellReference(context, cell, rowAbs, colAbs);

        public IMatrixRangeReference CreateRangeReference(IUniformId context, IUniformId sheet, MatrixRange range, bool row1Abs, bool col1Abs, bool row2Abs, bool col2Abs)
            => Portable.CreateRangeReference(context, sheet, range, row1Abs, col1Abs, row2Abs, col2Abs);

        public IReference CreateSimpleReference(IUniformId context, IUniformId structuralElement)
            => Portable.CreateSimpleReference(context, structuralElement);

        public IReference CreateIndirectReference(IUniformId context, IUniformId structuralElement)
            => new NameReference(_formset, structuralElement);

        private class NameReference : IReference, IHasIndirectReference
        {
            private readonly INavigableByUniformId _formset;

            internal NameReference(INavigableByUniformId formset, IUniformId id)
            {
                _formset = formset;
                ReferenceUniformId = id;
            }

            public ReferenceType ReferenceType => ReferenceType.Indirect;

            public IUniformId ReferenceUniformId { get; }

            public IReference IndirectReference
                => (_formset.ResolveId(ReferenceUniformId) as IHasIndirectReference)?.IndirectReference ?? Portable.CreateSimpleReference(null, ReferenceUniformId);
        }
    }
}
