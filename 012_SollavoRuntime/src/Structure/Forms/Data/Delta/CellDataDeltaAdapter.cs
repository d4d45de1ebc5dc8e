/*
 * Presents a cell delta record as INamedCellData under a parent form or sheet, so code written
 * against the normal cell data shape can read and write a delta. Metadata is exposed through an
 * adapter collection that wraps each inner metadata delta in a MetadataValueDeltaAdapter. Value
 * access goes through a ValueSlotDeltaAdapter over the inner value slot. The id and renames are
 * forwarded to the inner record, so this object holds no name of its own.
 */
using System;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    internal class CellDataDeltaAdapter<TValue, TParent, TParentKey> :
        NavigableChildBase<TParent, TParentKey, string>,
        INamedCellData<TParent, TParentKey>
        where TParent : INavigable<TParentKey>, IHasModifiedFlag where TParentKey : IComparable<TParentKey>, IEquatable<TParentKey>
    {
        private readonly INamedCellDataDelta _inner;
        private readonly ItemProviderDeltaAdapter<MetadataKey, IMetadataValue, IIdentifiableValueDelta<MetadataKey, Variant>> _dataValues;

        internal CellDataDeltaAdapter(TParent parent, INamedCellDataDelta inner) 
            : base(parent)
        {
            _inner = inner;
            // Wraps the inner metadata changes once, with AdaptMetadataValueDelta as the
            // conversion applied to each inner delta.
            _dataValues = new ItemProviderDeltaAdapter<MetadataKey, IMetadataValue, IIdentifiableValueDelta<MetadataKey, Variant>>(_inner.MetadataChanges, AdaptMetadataValueDelta);
        }

        private static IMetadataValue AdaptMetadataValueDelta(IIdentifiableValueDelta<MetadataKey, Variant> inner)
        {
            return new MetadataValueDeltaAdapter(inner);
        }

        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues
        {
            get { return _dataValues; }
        }

        private static IValueSlot AdaptDataValueDelta(IValueSlotDelta inner)
        {
            return new ValueSlotDeltaAdapter(inner);
        }

        void ISupportsKeyChange<string>.ChangeKey(string newKey)
        {
            _inner.SetName(newKey);
        }

        public override string Id
        {
            get { return _inner.Id; }
        }

        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.NamedCell;
        }

        public RawValue EnteredValue
        {
            // Each access builds a fresh ValueSlotDeltaAdapter over the same inner slot, so reads
            // and writes land on the inner delta rather than on a cached wrapper.
            get { return AdaptDataValueDelta(_inner.ValueSlot).EnteredValue; }
        }

        public RawValue CalculatedValue
        {
            get { return AdaptDataValueDelta(_inner.ValueSlot).CalculatedValue; }
            set { AdaptDataValueDelta(_inner.ValueSlot).CalculatedValue = value; }
        }

        public RawValue Value
        {
            get { return AdaptDataValueDelta(_inner.ValueSlot).Value; }
            set { AdaptDataValueDelta(_inner.ValueSlot).Value = value; }
        }
    }
}
