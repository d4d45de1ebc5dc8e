/*
 * Holds one named cell's value and metadata in the standard data model, as a child of a form or
 * sheet that carries the modified flag. The value lives in a SimpleValueSlot created in the
 * constructor. The id is stored locally and replaced on rename. Writes to Value mark the parent
 * modified when they change the entered value, while calculated results are written without
 * touching the flag.
 */
using System;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data.Standard
{
    using Sollavo.Core;
    using Sollavo.Runtime.Structure.Forms.Common;
    using Sollavo.Runtime.Structure.Forms.Data.Delta;
    using Sollavo.Runtime.Structure.Forms.Masters;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.UniformId;
    using Sollavo.Core.UniformId.Implementation;
    using Sollavo.Runtime.Calculation.Values;
    using Sollavo.Core.Values;
    
	internal class NamedCellData<TParent, TParentKey> :
        NavigableChildBaseWithMetadata<TParent, TParentKey, string>,
        INamedCellData<TParent, TParentKey>
        where TParent : INavigable<TParentKey>, IHasModifiedFlag where TParentKey : IComparable<TParentKey>, IEquatable<TParentKey>
    {
        private readonly IValueSlot _valueSlot;
        private string _id;

        public NamedCellData(TParent parent, string key)
            : base(parent)
        {
            _id = key;
            _valueSlot = new SimpleValueSlot();
        }

        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.NamedCell;
        }

        void ISupportsKeyChange<string>.ChangeKey(string newKey)
        {
            _id = newKey;
        }

        public override string Id
        {
            get { return _id; }
        }

        public RawValue EnteredValue
        {
            get { return _valueSlot.EnteredValue; }
        }

        public RawValue CalculatedValue
        {
            get { return _valueSlot.CalculatedValue; }
            set { _valueSlot.CalculatedValue = value; }
        }

        public RawValue Value
        {
            get { return _valueSlot.Value; }
            set
            {
                var parent = Parent;
                // The parent is marked only when it is not already modified and the new value
                // differs from the current entered value. The check runs before the assignment, so
                // it sees the old entered value. Example: with entered 5, writing 5 leaves the
                // flag alone and writing 6 sets it.
                if (!parent.Modified && !_valueSlot.EnteredValue.Equals(value))
                {
                    Parent.SetModified();
                }
                _valueSlot.Value = value;
            }
        }
    }
}
