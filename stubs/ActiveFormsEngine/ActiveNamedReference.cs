// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): a form
// name or a sheet name of an in-memory active formset.
using System;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Active;

namespace ActiveFormsEngine
{
    /// <summary>
    /// A name and the reference it stands for (a cell, a range, or another name).
    /// </summary>
    public class ActiveNamedReference<TParent, TParentKey> : NavigableChildBase<TParent, TParentKey, string>, ISheetNamedReference
        where TParent : IActiveFormsetElement, INavigable<TParentKey>
        where TParentKey : IComparable<TParentKey>, IEquatable<TParentKey>
    {
        private readonly UniformIdAxis _axis;

        internal ActiveNamedReference(TParent parent, string name, UniformIdAxis axis)
            : base(parent)
        {
            Name = name;
            _axis = axis;
        }

        public string Name { get; }

        public override string Id => Name;

        protected override UniformIdAxis GetUniformIdAxis() => _axis;

        public IActiveFormset Formset => Parent.Formset;

        public IReference IndirectReference { get; private set; }

        public void SetIndirectReference(IReference reference)
        {
            IndirectReference = reference;
        }
    }
}
