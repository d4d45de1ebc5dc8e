/*
 * Gives a navigable child an optional metadata collection, exposed by implementing the metadata
 * item provider on the child itself. No storage exists until the first GetOrCreateItem call;
 * before that, Count is 0, the item sequences are empty, GetItem returns null, Clear does nothing,
 * and ChangeKey and Delete return false. Once created, the dictionary holds
 * MetadataValueWithModifiedSupport items whose owner is the parent, so changing a value or a key
 * marks the parent modified, and the delete callback marks it too.
 */
using System;
using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;

namespace Sollavo.Runtime.Structure.Forms.Data.Standard
{
    public abstract class NavigableChildBaseWithMetadata<TParent, TParentKey, TKey>
        : NavigableChildBase<TParent, TParentKey, TKey>, IItemProvider<MetadataKey, IMetadataValue>, IMetadataItemProvider
        where TParent : INavigable<TParentKey>, IHasModifiedFlag
        where TKey : IEquatable<TKey>, IComparable<TKey>
        where TParentKey : IEquatable<TParentKey>, IComparable<TParentKey>
    {
        private IItemProvider<MetadataKey, IMetadataValue> _metadata;

        protected NavigableChildBaseWithMetadata(TParent parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Returns this object until metadata exists, so callers always get a non-null provider;
        /// the explicit members below then answer as an empty collection.
        /// </summary>
        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues => _metadata ?? this;

        int IItemProvider<MetadataKey, IMetadataValue>.Count => (_metadata == null) ? 0 : _metadata.Count;

        System.Collections.Generic.IEnumerable<IMetadataValue> IItemProvider<MetadataKey, IMetadataValue>.Items
            => _metadata?.Items ?? Enumerable.Empty<IMetadataValue>();

        System.Collections.Generic.IEnumerable<IMetadataValue> IItemProvider<MetadataKey, IMetadataValue>.SortedItems
            => _metadata?.SortedItems ?? Enumerable.Empty<IMetadataValue>();

        System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<MetadataKey, IMetadataValue>> IItemProvider<MetadataKey, IMetadataValue>.SortedItemsWithKey
            => _metadata?.SortedItemsWithKey ?? Enumerable.Empty<System.Collections.Generic.KeyValuePair<MetadataKey, IMetadataValue>>();

        void IItemProvider<MetadataKey, IMetadataValue>.Clear() => _metadata?.Clear();

        IMetadataValue IItemProvider<MetadataKey, IMetadataValue>.GetItem(MetadataKey key)
        {
            return _metadata?.GetItem(key);
        }

        IMetadataValue IItemProvider<MetadataKey, IMetadataValue>.GetOrCreateItem(MetadataKey key, out bool created)
        {
            if (_metadata == null)
            {
                // The dictionary is built lazily, on the first request to create an item, with
                // three callbacks: one to create an item, one to change its key and one to react
                // to a deletion.
                _metadata = new DictionaryItemProvider<MetadataKey, IMetadataValue>(CreateMetadataItem, ChangeMetadataItemKey, OnDeleteMetadataItem);
            }

            return _metadata.GetOrCreateItem(key, out created);
        }

        private IMetadataValue CreateMetadataItem(MetadataKey key)
        {
            // The parent, not this child, is the owner whose modified flag the new value sets.
            return new MetadataValueWithModifiedSupport(Parent, key);
        }

        private static void ChangeMetadataItemKey(IMetadataValue value, MetadataKey newKey)
        {
            // A value that does not implement ISupportsKeyChange gets null from the cast, so the
            // call is skipped and it keeps its old key.
            var metadataValue = value as ISupportsKeyChange<MetadataKey>;
            metadataValue?.ChangeKey(newKey);
        }

        private void OnDeleteMetadataItem(IMetadataValue value)
        {
            Parent.SetModified();
        }

        bool IItemProvider<MetadataKey, IMetadataValue>.ChangeKey(MetadataKey oldKey, MetadataKey newKey)
        {
            // With no metadata yet, nothing is looked up and false is returned.
            return ((_metadata != null) && _metadata.ChangeKey(oldKey, newKey));
        }

        bool IItemProvider<MetadataKey, IMetadataValue>.Delete(MetadataKey key)
        {
            return ((_metadata != null) && _metadata.Delete(key));
        }
    }
}
