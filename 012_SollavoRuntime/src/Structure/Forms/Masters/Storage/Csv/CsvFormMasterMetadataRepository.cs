/*
 * Exposes form master descriptors read from a CSV metadata file as a read-only repository. The
 * Descriptors property loads the list on first access and caches it. GetDescriptorById and Merge
 * both work through that cached list, so descriptors added by a merge are found by later lookups.
 * Item access, descriptor updates and the added or deleted notifications throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Serialization;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Generic.StoredItem;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage.Csv
{
	public class CsvFormMasterMetadataRepository : IFormMasterMetadataRepository
	{
		private readonly string _filename;
		private List<IStoredItemDescriptor> _descriptors;

		public CsvFormMasterMetadataRepository(string filename)
		{
			_filename = filename;
		}

		public IItemProvider<Variant, IStoredItem<BasicStoredItem>> Items
		{
			get { throw new NotSupportedException(); }
		}

		public IQueryable<IStoredItemDescriptor> Descriptors
		{
			get
			{
				// The file is read only on the first access, and the same list is reused
				// afterwards. A metadata set with no master name value is dropped instead of
				// becoming a descriptor.
				if (_descriptors == null)
				{
					var metadataSets = CsvMetadataReaderWriter.ReadMetadata(_filename, "FormMaster.");
					var list = new List<IStoredItemDescriptor>();
					foreach (var set in metadataSets)
					{
						var masterName = set.GetValueOrDefault(FormMasterMetadata.MasterName, null);
						if (masterName != null)
						{
							list.Add(new StoredItemDescriptor(masterName, set));
						}
					}

					_descriptors = list;
				}

				return _descriptors.AsQueryable();
			}
		}

		public void UpdateDescriptor(IStoredItemDescriptor descriptor)
		{
			throw new NotSupportedException();
		}

		public IStoredItemDescriptor GetDescriptorById(Variant id)
		{
			return Descriptors.FirstOrDefault(d => d.Id.Equals(id));
		}

		public void Dispose()
		{
		}

		public IObservable<Variant> ItemsAdded
		{
			get { throw new NotSupportedException(); }
		}

		public IObservable<Variant> ItemsDeleted
		{
			get { throw new NotSupportedException(); }
		}

        /// <summary>
        /// The first GetDescriptorById call loads the cached list, so the Add below never sees it
        /// unloaded. A descriptor with an unknown id is added as the same instance. For a known id,
        /// only non-empty string values overwrite local ones, so an empty value in the other
        /// repository keeps the local value.
        /// </summary>
        public void Merge(IStoredItemRepository<BasicStoredItem> otherRepo)
        {
            foreach (var otherDescriptor in otherRepo.Descriptors)
            {
                // if not exists, add it
                var myDescriptor = GetDescriptorById(otherDescriptor.Id);
                if (myDescriptor == null)
                {
                    _descriptors.Add(otherDescriptor);
                    continue;
                }

                foreach (var md in otherDescriptor.Metadata)
                {
                    var mdn = md.Value.AsString;
                    if(mdn.Length > 0)
                        myDescriptor.Metadata.SetValue(md.Id, (Variant)mdn);
                }
            }
        }
	}
}
