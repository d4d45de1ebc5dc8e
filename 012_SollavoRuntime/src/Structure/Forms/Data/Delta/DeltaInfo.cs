/*
 * Adapts a delta entry to the plain identifiable-value interface. Reads unwrap the delta's
 * Optional value, and writes wrap the new value with Optional.Create, so every set through the
 * adapter records a value on the delta. The metadata subclass reports the same key as Id, Key and
 * MetadataType.
 */
using System;
using Sollavo.Core;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Data.Delta;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    public class IdentifiableValueDeltaAdapter<TKey, TValue> : IIdentifiableValue<TKey, TValue>
        where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        private readonly IIdentifiableValueDelta<TKey, TValue> _inner;

        public IdentifiableValueDeltaAdapter(IIdentifiableValueDelta<TKey, TValue> inner)
        {
            _inner = inner;
        }

        public TValue Value
        {
            // Reads go straight through to the inner Optional's Value; the adapter keeps no value
            // of its own.
            get { return _inner.Value.Value; }
            set { _inner.Value = Optional.Create(value); }
        }

        public TKey Id => _inner.Id;
    }

    public class MetadataValueDeltaAdapter : IdentifiableValueDeltaAdapter<MetadataKey, Variant>, IMetadataValue
    {
        public MetadataValueDeltaAdapter(IIdentifiableValueDelta<MetadataKey, Variant> inner) : base(inner)
        { }

        public MetadataKey Key => Id;

        public MetadataKey MetadataType => Id;
    }
}
