/*
 * Records pending changes to one named cell: its current name, a value slot delta, and a keyed
 * collection of metadata value deltas. The metadata collection is built from two static callbacks.
 * One creates an empty value delta for a key, and the other renames an existing delta. This lets
 * the collection add or re-key entries without knowing the concrete delta type.
 */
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
    internal class CellDataDelta<TValue> :
        INamedCellDataDelta
    {
        private readonly IValueSlotDelta _valueSlot;

        private readonly ItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>> _dataValueChanges =
            new ItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>>(CreateNamedValueDelta, ChangeNamedValueDeltaKey);

        public CellDataDelta(string key)
        {
            Id = key;
            // The value slot delta is created once here and is the same object for the lifetime of
            // this record.
            _valueSlot = new ValueSlotDelta();
        }

        private static IIdentifiableValueDelta<MetadataKey, Variant> CreateNamedValueDelta(MetadataKey key)
        {
            return new IdentifiableValueDelta<MetadataKey, Variant>(key);
        }

        private static void ChangeNamedValueDeltaKey(IIdentifiableValueDelta<MetadataKey, Variant> delta, MetadataKey newKey)
        {
            delta.ChangeKey(newKey);
        }

        public string Id { get; set; }

        public IItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>> MetadataChanges
        {
            get { return _dataValueChanges; }
        }

        public IValueSlotDelta ValueSlot
        {
            get { return _valueSlot; }
        }

        /// <summary>
        /// Renaming only replaces Id; the value slot and metadata deltas stay attached to the
        /// record.
        /// </summary>
        public void SetName(string newKey)
        {
            Id = newKey;
        }
    }
}
