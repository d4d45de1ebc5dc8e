using System.Collections;
using System.Collections.Generic;
using Sollavo.Core.Collections;
using Sollavo.Core.Values;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Metadata held in a dictionary; keys keep the order in which they were first set.
    /// </summary>
    public class DictionaryMetadata : IMetadata
    {
        private readonly Dictionary<MetadataKey, IMetadataValue> _values = new Dictionary<MetadataKey, IMetadataValue>();
        private readonly List<MetadataKey> _order = new List<MetadataKey>();

        public Variant this[MetadataKey key]
        {
            get
            {
                IMetadataValue value;
                if (!_values.TryGetValue(key, out value))
                {
                    throw new MetadataException("No metadata value for " + key);
                }
                return value.Value;
            }
            set { SetValue(key, value); }
        }

        public bool HasValue(MetadataKey key)
        {
            return _values.ContainsKey(key);
        }

        public Variant GetValue(MetadataKey key)
        {
            IMetadataValue value;
            return _values.TryGetValue(key, out value) ? value.Value : null;
        }

        public Variant GetValue(string key)
        {
            return GetValue(new MetadataKey { Name = key });
        }

        public void SetValue(MetadataKey key, Variant value)
        {
            IMetadataValue existing;
            if (_values.TryGetValue(key, out existing))
            {
                existing.Value = value;
                return;
            }
            _values.Add(key, new MetadataItemProviderTraits().Create(key, value));
            _order.Add(key);
        }

        public IEnumerator<IMetadataValue> GetEnumerator()
        {
            foreach (var key in _order)
            {
                yield return _values[key];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// How a metadata item provider keys and creates its values.
    /// </summary>
    public class MetadataItemProviderTraits : IItemProviderTraits<MetadataKey, IMetadataValue>
    {
        private class MetadataKeyValue : IMetadataValue
        {
            public MetadataKey Key { get; set; }
            public Variant Value { get; set; }
        }

        public MetadataKey KeyOf(IMetadataValue item)
        {
            return item.Key;
        }

        public IMetadataValue Create(MetadataKey key)
        {
            return Create(key, null);
        }

        public IMetadataValue Create(MetadataKey key, Variant value)
        {
            return new MetadataKeyValue { Key = key, Value = value };
        }
    }
}
