/*
 * Presents a legacy descriptor as a read-only stored item. Load creates a T through its Guid
 * constructor and copies the descriptor's metadata into it, while Save and Delete always throw
 * NotSupportedException.
 */
using System;

using Sollavo.Core;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx;


namespace Sollavo.Runtime.Structure.Generic.StoredItem.LegacyAtx
{
  public class StoredItemLegacyAdapter<T> : IStoredItem<T>
    where T : IMetadataItemProvider, IIdentifiable<System.Guid>
  {
    private readonly IStoredItemDescriptor _descriptor;
    private readonly LegacyDbContext _dbContext;
    private readonly IMetdataKeysToLegacyColumnNames _tableDescription;

    public StoredItemLegacyAdapter(IStoredItemDescriptor descriptor, LegacyDbContext dbContext, IMetdataKeysToLegacyColumnNames tableDescription)
    {
      _descriptor = descriptor;
      _dbContext = dbContext;
      _tableDescription = tableDescription;
    }

    public Variant Id
    {
      get { return _descriptor.Id; }
    }

    public IStoredItemDescriptor GetDescriptor()
    {
      return _descriptor;
    }

    public T Load()
    {
      var descriptor = GetDescriptor();
      // T needs a public constructor that takes a Guid, or Activator throws
      // MissingMethodException. The descriptor id must also convert to a Guid, which
      // LegacyItemMetadataReader ensures by storing a Guid Variant as the id.
      var target = Activator.CreateInstance(typeof(T), new object[] { descriptor.Id.AsGuid }) as IMetadataItemProvider;
      // Copying the metadata after construction leaves the Guid passed to the constructor as the
      // object's identity.
      descriptor.Metadata.CopyTo(target.AsMetadata(), false);
      // target is the T that we want...
      return (T)target;
    }

    public void Save(T data)
    {
      throw new NotSupportedException();
    }

    public Boolean Delete()
    {
      throw new NotSupportedException();
    }
  }
}
