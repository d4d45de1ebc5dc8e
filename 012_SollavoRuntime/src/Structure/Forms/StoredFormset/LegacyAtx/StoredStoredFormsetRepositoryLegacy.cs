/*
 * Read-only formset repository over the legacy database. Each read of FormsetDescriptors or
 * StoredFormsets runs a new ReadAll query, so results reflect the database at the time of the call
 * and nothing is cached between calls. StoredFormsets registers every read descriptor in an inner
 * item provider and wraps it in StoredFormsetItemProviderLegacyAdapter. Update, save and
 * item-notification methods throw NotSupportedException.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core.Collections;
using Sollavo.Core.Storage;
using ADODB;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
	public class StoredStoredFormsetRepositoryLegacy : IStoredFormsetRepository, IContainerObservableChanges<FormsetId>, IDisposable
	{
		private readonly LegacyDbContext _dbContext;
		private readonly IMetdataKeysToLegacyColumnNames _tableDescription;
		private readonly Func<string, IFormsetData> _factory;
		private readonly IArrayCreator _arrayCreator;
		private readonly Subject<FormsetId> _itemAdded = new Subject<FormsetId>();
		private readonly Subject<FormsetId> _itemRemoved = new Subject<FormsetId>();


		public StoredStoredFormsetRepositoryLegacy(LegacyDbContext dbContext, IMetdataKeysToLegacyColumnNames tableDescription, Func<string, IFormsetData> factory, IArrayCreator arrayCreator)
		{
			_dbContext = dbContext;
			_tableDescription = tableDescription;
			_factory = factory;
			_arrayCreator = arrayCreator;
		}

		public IQueryable<IFormsetDescriptor> FormsetDescriptors
		{
			get
			{
				return new LegacyFormsetMetadataReader(_dbContext, _tableDescription).ReadAll().AsQueryable();
			}
		}

		public IItemProvider<FormsetId, IStoredFormset> StoredFormsets
		{
			get
			{
				var reader = new LegacyFormsetMetadataReader(_dbContext, _tableDescription).ReadAll();
				// The lookup searches the already-read list; First throws
				// InvalidOperationException if the id is not in it.
				var inner = ItemProvider.Create<FormsetId, IFormsetDescriptor>(id => reader.Where(d => d.Id == id).First(), null, null, null);
				// Every read id is registered in the inner provider up front through
				// GetOrCreateItem.
				foreach (var descriptor in reader)
				{
					bool created;
					inner.GetOrCreateItem(descriptor.Id, out created);
				}
				return new StoredFormsetItemProviderLegacyAdapter(_dbContext, _tableDescription, _factory, inner, _arrayCreator);
			}
		}

		public void UpdateFormsetDescriptor(IFormsetDescriptor descriptor)
		{
			throw new NotSupportedException();
		}

		public IFormsetDescriptor GetDescriptorById(FormsetId id)
		{
			// This runs a full ReadAll and then searches in memory; it returns null when no
			// descriptor matches.
			return this.FormsetDescriptors.FirstOrDefault(d => d.Id == id);
		}

		public void Save(IPersistableFormsetData peristableData)
		{
			throw new NotSupportedException();
		}

		public void Dispose()
		{
		}

		public IObservable<FormsetId> ItemsAdded { get { return _itemAdded; } }

		public IObservable<FormsetId> ItemsDeleted { get { return _itemRemoved; } }

		public void OnNextItemAdded(string id)
		{
			throw new NotSupportedException();
		}

		public void OnNextItemRemoved(string id)
		{
			throw new NotSupportedException();
		}
	}
}
