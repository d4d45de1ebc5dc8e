/*
 * Generic repository of stored items keyed by variant, for data types that provide metadata items,
 * with queryable descriptors, descriptor lookup and update, and inherited container change
 * notifications.
 */
namespace Sollavo.Runtime.Structure.Generic.StoredItem
{
    using System.Linq;
    using Forms.Masters;
    using Sollavo.Core;
    using Sollavo.Core.Collections;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.Storage;
    using Sollavo.Core.Values;

    public interface IStoredItemRepository<T> : IContainerObservableChanges<Variant> where T : IMetadataItemProvider
    {
        IQueryable<IStoredItemDescriptor> Descriptors { get; }

        IItemProvider<Variant, IStoredItem<T>> Items { get; }

        void UpdateDescriptor(IStoredItemDescriptor descriptor);

        IStoredItemDescriptor GetDescriptorById(Variant id);
    }
}
