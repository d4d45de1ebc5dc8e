/*
 * Exposes server info records read from a CSV file as a read-only stored item repository.
 * Descriptors reads the file on first access, keeps only rows that have a year, server and server
 * type, and gives each kept row a Guid built from those values. It then caches the list for later
 * calls. Updating and item access throw NotSupportedException, the added and deleted observables
 * never emit, and Dispose only completes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Serialization;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx;
using Sollavo.Runtime.Structure.Generic.StoredItem;

namespace Sollavo.Runtime.Updating.Server.Storage.Csv
{
    public class CsvServerInfoRepository: IStoredItemRepository<BasicStoredItem>
    {
        private readonly string _filename;

        public CsvServerInfoRepository(string filename)
        {
            _filename = filename;
        }

        private IEnumerable<IStoredItemDescriptor>
            _descriptors;

        public IQueryable<IStoredItemDescriptor> Descriptors
        {
            get
            {
                // The cache is filled once and never cleared, so later edits to the file are not
                // seen by this instance.
                if (_descriptors == null)
                {
                    IEnumerable<IMetadata> metadataList =
                        CsvMetadataReaderWriter.ReadMetadata(
                            _filename, "ServerInfo.");
                    var list = new List<IStoredItemDescriptor>();
                    foreach (IMetadata metadata in metadataList)
                    {
                        Variant yearVar = metadata.GetValueOrDefault(ServerInfoMetadata.Year, null);
                        Variant serverVar = metadata.GetValueOrDefault(ServerInfoMetadata.Server, null);
                        Variant serverTypeVar = metadata.GetValueOrDefault(ServerInfoMetadata.ServerType, null);
                        // A row lacking any of the three values is skipped, rather than failing
                        // the whole read.
                        if (yearVar == null) continue;
                        if (serverVar == null) continue;
                        if (serverTypeVar == null) continue;


                        // The id combines year, the part of the server string before its colon,
                        // and the type.
                        int serverColonPosn = serverVar.AsString.IndexOf(":");
                        // For year "Y", server "alpha:rest" and type "T", the id string is
                        // "YalphaT". A server string without a colon adds nothing.
                        string idString = yearVar.AsString +
                            (serverColonPosn == -1 ? "" : serverVar.AsString.Substring(0, serverColonPosn)) + serverTypeVar.AsString;
                        
                        Guid id = LegacyGuidHelper.ToGuid(idString);
                        var storedItemDescriptor = new StoredItemDescriptor(id, metadata);
                        list.Add(storedItemDescriptor);
                    }

                    _descriptors = list;
                }

                // AsQueryable wraps the in-memory list, so queries run as LINQ to Objects.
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

        public IStoredItemDescriptor GetDescriptorById(Variant id)
        {
            // Searches the cached descriptors and returns null when no id matches.
            return Descriptors.FirstOrDefault(d => d.Id.Equals(id));
        }

        #region IDisposable Members
        public void Dispose()
        {
            // Completing both subjects ends any subscriptions made through ItemsAdded and
            // ItemsDeleted.
            _itemsAdded.OnCompleted();
            _itemsDeleted.OnCompleted();
        }
        #endregion

        #region IContainerObservableChanges<Variant> Members
        private readonly Subject<Variant>
            _itemsAdded = new Subject<Variant>();
        private readonly Subject<Variant>
            _itemsDeleted = new Subject<Variant>();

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
