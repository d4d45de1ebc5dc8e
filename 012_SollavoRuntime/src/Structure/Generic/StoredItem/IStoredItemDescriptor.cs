/*
 * Variant-keyed descriptor with metadata that reads a value by string key and compares a keyed
 * value to a given variant.
 */
namespace Sollavo.Runtime.Structure.Generic.StoredItem
{
    using Forms.Masters;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.Values;

    public interface IStoredItemDescriptor : Sollavo.Core.Identity.IDescriptor<Variant>, IHasMetadata
    {
        Variant GetValue(string key);

        bool Equals(string key, Variant value);
    }
}
