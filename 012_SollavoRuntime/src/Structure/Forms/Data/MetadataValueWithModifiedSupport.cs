/*
 * Holds one metadata value under a key and marks an owning object as modified when the value or
 * the key changes. Id, MetadataType and Key all return that same key.
 */
using System.Diagnostics;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Structure.Forms.Data
{
    [DebuggerDisplay("{Value}", Name = "{Id}")]
    public class MetadataValueWithModifiedSupport : IMetadataValue, ISupportsKeyChange<MetadataKey>
    {
        private readonly IHasModifiedFlag _owner;
        private Variant _value = Variant.Unset;

        public MetadataValueWithModifiedSupport(IHasModifiedFlag owner, MetadataKey key)
        {
            _owner = owner;
            Key = key;
        }

        public Variant Value
        {
            get
            {
                return _value;
            }

            set
            {
                // The owner is flagged only when it is not yet modified and the new value differs
                // by Equals; assigning an equal value leaves the flag alone but still stores the
                // value.
                if (!_owner.Modified && !_value.Equals(value))
                {
                    _owner.SetModified();
                }

                _value = value;
            }
        }

        public MetadataKey Id => Key;

        public MetadataKey MetadataType => Key;

        public MetadataKey Key { get; private set; }

        /// <summary>
        /// Changes the dictionary key.
        /// </summary>
        public void ChangeKey(MetadataKey newKey)
        {
            // Unlike the Value setter, this calls SetModified even when the owner is already
            // modified, but only when the key really changes.
            if (newKey != Key)
            {
                _owner.SetModified();
            }

            Key = newKey;
        }
    }
}
