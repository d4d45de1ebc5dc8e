/*
 * Exposes a legacy table's rows as a read-only repository of stored items. Descriptors and Items
 * each run their own full table read through LegacyItemMetadataReader on first access and cache
 * the result, so the table is read at most twice and later table changes are not seen. Items
 * indexes the descriptors by id and wraps them in StoredItemItemProviderLegacyAdapter, which turns
 * each one into a loadable item. UpdateDescriptor throws, and the added and deleted subjects are
 * only completed, in Dispose.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Storage;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx;


namespace Sollavo.Runtime.Structure.Generic.StoredItem.LegacyAtx
{
  /// <summary>
  /// This is meant to support but is not limited to your average atx 'stored formset'
  /// 
  /// Uses Atx legacy table describers in the particular storage implementation to read from
  /// </summary>
  public class StoredItemRepositoryLegacy<T> : IStoredItemRepository<T>, IContainerObservableChanges<Variant>, IDisposable
    where T : IMetadataItemProvider, IIdentifiable<System.Guid>
  {
    private readonly LegacyDbContext _dbContext;
    private readonly IMetdataKeysToLegacyColumnNames _tableDescription;
    private IQueryable<IStoredItemDescriptor> _descriptors;
    private IItemProvider<Variant, IStoredItem<T>> _items;
    private readonly Subject<Variant> _itemsAdded = new Subject<Variant>();
    private readonly Subject<Variant> _itemsDeleted = new Subject<Variant>();

    public StoredItemRepositoryLegacy(LegacyDbContext dbContext, IMetdataKeysToLegacyColumnNames tableDescription)
    {
      _dbContext = dbContext;
      _tableDescription = tableDescription;
    }

    public IQueryable<IStoredItemDescriptor> Descriptors
    {
      get
      {
        // The cache is filled once, and later reads return the same queryable over that in-memory
        // list.
        if(_descriptors == null)
        {
          var reader = new LegacyItemMetadataReader(_dbContext, _tableDescription);
          var descriptors = reader.ReadAll();
          _descriptors = descriptors.AsQueryable();
        }

        return _descriptors;
      }
    }

    public IItemProvider<Variant, IStoredItem<T>> Items
    {
      get
      {
        if(_items == null)
        {
          var reader = new LegacyItemMetadataReader(_dbContext, _tableDescription);
          var descriptorList = reader.ReadAll();
          // ToDictionary throws ArgumentException if two rows produce the same id, for example two
          // rows whose keys convert to the same Guid.
          var descriptors = descriptorList.ToDictionary(itemDescriptor => itemDescriptor.Id);
          // The first delegate throws whenever it is called, so items can only come from the
          // prebuilt dictionary.
          var descriptorsProvider = ItemProvider.Create(id => { throw new Exception("This is not expected"); }, null, null, descriptors);
          _items = new StoredItemItemProviderLegacyAdapter<T>(_dbContext, _tableDescription, descriptorsProvider);
        }
        return _items;
      }
    }

    public void UpdateDescriptor(IStoredItemDescriptor descriptor)
    {
      throw new NotSupportedException();
    }

    public IStoredItemDescriptor GetDescriptorById(Variant id)
    {
      // This scans the cached descriptors in memory and returns null when no id is equal.
      return Descriptors.FirstOrDefault(d => d.Id.Equals(id));
    }

    public void Dispose()
    {
      // Completing both subjects sends OnCompleted to current subscribers. Rx subjects ignore any
      // OnNext that arrives after completion.
      _itemsAdded.OnCompleted();
      _itemsDeleted.OnCompleted();
    }

    #region IContainerObservableChanges<Variant> Members

    public IObservable<Variant> ItemsAdded
    {
      get { return _itemsAdded; }
    }

    public IObservable<Variant> ItemsDeleted
    {
      get { return _itemsDeleted; }
    }

    #endregion
  }
}
