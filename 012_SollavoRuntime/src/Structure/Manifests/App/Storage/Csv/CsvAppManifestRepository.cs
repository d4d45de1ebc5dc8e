/*
 * Reads app manifest entries from a CSV file and exposes them as read-only descriptors. The first
 * read of Descriptors loads every metadata entry carrying the "AppManifest." prefix through
 * CsvMetadataReaderWriter. It keeps only entries that have a ServerPath value, turns that value
 * into the descriptor id, and caches the list. GetDescriptorById searches that cache. Items and
 * UpdateDescriptor throw NotSupportedException. The added and deleted streams only receive
 * completion, in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Serialization;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx;
using Sollavo.Runtime.Structure.Generic.StoredItem;

namespace Sollavo.Runtime.Structure.Manifests.App.Storage.Csv
{
	public class CsvAppManifestRepository : IStoredItemRepository<BasicStoredItem>, IContainerObservableChanges<Variant>, IDisposable
	{
	    /// <summary>
	    /// Null until Descriptors is first read; after that it holds the cached list for the life
	    /// of the instance.
	    /// </summary>
	    private IEnumerable<IStoredItemDescriptor> _descriptors;
		private readonly string _filename;
		private readonly Subject<Variant> _itemsAdded = new Subject<Variant>();
		private readonly Subject<Variant> _itemsDeleted = new Subject<Variant>();

		public CsvAppManifestRepository(string filename)
		{
		    _filename = filename;
		}

	    public IQueryable<IStoredItemDescriptor> Descriptors
	    {
	        get
	        {
	            // The file is read once per instance; later changes to it are not seen by this
	            // repository.
	            if (_descriptors == null)
	            {
                    var metadataDescriptors = CsvMetadataReaderWriter.ReadMetadata(_filename, "AppManifest.");
                    var descriptors = new List<IStoredItemDescriptor>();
	                foreach (var d in metadataDescriptors)
	                {
	                    // The local holds the ServerPath value, not the Version key; entries
	                    // without a ServerPath get no descriptor.
	                    var version = d.GetValueOrDefault(AppManifestMetadata.ServerPath, null);
                        if (version != null)
	                    {
	                        // The id comes from the ServerPath string, so lookups by id must pass
	                        // the same derived value.
	                        var id = version.AsString.ToGuid();
	                        descriptors.Add(new StoredItemDescriptor(id, d));
	                    }
	                }
	                _descriptors = descriptors;
	            }
	            return _descriptors.AsQueryable();
	        }
	    }

	    public IItemProvider<Variant, IStoredItem<BasicStoredItem>> Items
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public void UpdateDescriptor(IStoredItemDescriptor descriptor)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Linear scan of the cached descriptors, which loads the file on the first call; returns
		/// null when no id matches.
		/// </summary>
		public IStoredItemDescriptor GetDescriptorById(Variant id)
		{
			return Descriptors.FirstOrDefault(d => d.Id.Equals(id));
		}

		public IObservable<Variant> ItemsAdded
		{
			get
			{
				return _itemsAdded;
			}
		}

		public IObservable<Variant> ItemsDeleted
		{
			get
			{
				return _itemsDeleted;
			}
		}

		public void Dispose()
		{
			// Completing both subjects ends any subscriptions to ItemsAdded and ItemsDeleted.
			_itemsAdded.OnCompleted();
			_itemsDeleted.OnCompleted();
		}
    }
}
