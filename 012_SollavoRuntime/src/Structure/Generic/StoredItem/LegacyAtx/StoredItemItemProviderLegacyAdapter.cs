/*
 * Exposes a provider of descriptors keyed by Variant as a provider of stored items. It does this
 * by wrapping each descriptor in a StoredItemLegacyAdapter that shares this adapter's database
 * context and table description. Keys pass through unchanged in both directions, so an outer id is
 * the same Variant as the inner descriptor id.
 */
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx;


namespace Sollavo.Runtime.Structure.Generic.StoredItem.LegacyAtx
{
  public class StoredItemItemProviderLegacyAdapter<T> : ItemProviderAdapter<Variant, Variant, IStoredItemDescriptor, IStoredItem<T>>
  where T : IMetadataItemProvider, IIdentifiable<System.Guid>
  {
    private readonly LegacyDbContext _dbContext;
    private readonly IMetdataKeysToLegacyColumnNames _tableDescription;

    public StoredItemItemProviderLegacyAdapter(LegacyDbContext dbContext,
                                               IMetdataKeysToLegacyColumnNames tableDescription,
                                               IItemProvider<Variant, IStoredItemDescriptor> inner) :
      base(inner)
    {
      _dbContext = dbContext;
      _tableDescription = tableDescription;
    }

    protected override IStoredItem<T> WrapItem(IStoredItemDescriptor innerItem)
    {
      // A new adapter object is built on every call, and each one holds only references to the
      // shared descriptor, context and table description.
      return new StoredItemLegacyAdapter<T>(innerItem, _dbContext, _tableDescription);
    }

    protected override Variant WrapKey(Variant innerKey)
    {
      return innerKey;
    }

    protected override Variant UnWrapKey(Variant outerKey)
    {
      return outerKey;
    }
  }
}
