using Sollavo.Runtime.Structure.Generic.StoredItem;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
    /// <summary>
    /// The descriptors of the form masters a manifest lists, kept as stored items.
    /// </summary>
    public interface IFormMasterMetadataRepository : IStoredItemRepository<BasicStoredItem>
    {
    }
}
