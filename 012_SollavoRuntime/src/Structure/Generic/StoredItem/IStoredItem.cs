/*
 * Generic stored item keyed by variant that loads and saves data of a metadata-providing type,
 * exposes its descriptor, and deletes itself, returning a bool.
 */
namespace Sollavo.Runtime.Structure.Generic.StoredItem
{
    using Forms.Masters;
    using Sollavo.Core;
    using Sollavo.Core.Collections;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.Values;

    public interface IStoredItem<T> : IIdentifiable<Variant> where T : IMetadataItemProvider
    {
        IStoredItemDescriptor GetDescriptor();

        T Load();

        void Save(T data);

        bool Delete();
    }
}
