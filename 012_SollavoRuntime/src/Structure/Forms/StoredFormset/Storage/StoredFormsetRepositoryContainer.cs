/*
 * A repository over the "Formset" children of one container. Descriptor queries, formset storage
 * and descriptor updates each go through adapters built anew on every call over
 * _container.ChildrenOfType. When an observable source is given, its add and delete notifications
 * are translated from container keys to FormsetId values and republished on two subjects. Dispose
 * disposes that source and then completes both subjects.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Calculation.Values.Services;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    public class StoredFormsetRepositoryContainer : IStoredFormsetRepository, IContainerObservableChanges<FormsetId>
    {
        private const string ItemType = "Formset";
        private readonly IContainer _container;
        private readonly IContainerObservableChanges<ContainerKey> _containerObservable;
        private readonly IFormsetDataFactory _factory;
        private readonly IArrayCreator _arrayCreator;
        private readonly Subject<FormsetId> _itemAdded = new Subject<FormsetId>();
        private readonly Subject<FormsetId> _itemDeleted = new Subject<FormsetId>();

        public StoredFormsetRepositoryContainer(IFormsetDataFactory factory, IContainer container, IContainerObservableChanges<ContainerKey> containerObservable, IArrayCreator arrayCreator)
        {
            _factory = factory;
            _arrayCreator = arrayCreator;
            _container = container;
            _containerObservable = containerObservable;
            if (_containerObservable != null)
            {
                // The subscriptions are made once here, so events reach ItemsAdded and
                // ItemsDeleted only after construction and only when a source was passed.
                _containerObservable.ItemsAdded.Subscribe(
                    i => _itemAdded.OnNext(QueryForId(i)));
                _containerObservable.ItemsDeleted.Subscribe(
                    i => _itemDeleted.OnNext(QueryForId(i)));
            }
        }

        /// <summary>
        /// Parses the key's item id as a GUID. An empty id, or one that is not a GUID, gives null,
        /// and that null is still pushed to subscribers.
        /// </summary>
        private static FormsetId QueryForId(ContainerKey key)
        {
            string s = key.ItemId.AsString;
            if (string.IsNullOrEmpty(s)) return null;
            Guid guid;
            if (Guid.TryParse(s, out guid))
                return new FormsetId(guid);
            return null;

        }


        #region IFormsetRepositoryClient

        public IQueryable<IFormsetDescriptor> FormsetDescriptors
        {
            get
            {
                var prov = new ContainerItemDescriptorAdapter(_container.ChildrenOfType(ItemType));
                return prov.QueryableItems;
            }
        }

        // Retrieves a IStoredFormset or creates a new one
        public IItemProvider<FormsetId, IStoredFormset> StoredFormsets
        {
            get { return new StoredFormsetItemProviderAdapter(_factory,_container.ChildrenOfType(ItemType), _arrayCreator); }
        }

        public void UpdateFormsetDescriptor(IFormsetDescriptor descriptor)
        {
            // The metadata is prepared before it is turned into an item provider and saved onto
            // the container for the descriptor's id.
            descriptor.Metadata.PrepareForSave();
            var containerChildItemProvider = _container.ChildrenOfType(ItemType);
            var item = containerChildItemProvider.GetItem(descriptor.Id.ToContainerKey(ItemType));
            item.SaveMetadata(descriptor.Metadata.AsItemProvider());
        }

        public IFormsetDescriptor GetDescriptorById(FormsetId id)
        {
            // Returns null when no descriptor has an id equal to the given one.
            return FormsetDescriptors.FirstOrDefault(d => d.Id.Equals(id));
        }

        public void Save(IPersistableFormsetData peristableData)
        {
            bool created;
            // Because of GetOrCreateItem, saving an id that has no container yet creates the
            // container first.
            IStoredFormset sf = StoredFormsets.GetOrCreateItem(peristableData.Id, out created);
            sf.Save(peristableData.Data);
        }

        public void Dispose()
        {
            if (_containerObservable != null)
                _containerObservable.Dispose();
            // Subscribers of ItemsAdded and ItemsDeleted receive OnCompleted here, after the
            // source has been disposed.
            _itemAdded.OnCompleted();
            _itemDeleted.OnCompleted();
        }

        public IObservable<FormsetId> ItemsAdded
        {
            get { return _itemAdded; }
        }

        public IObservable<FormsetId> ItemsDeleted
        {
            get { return _itemDeleted; }
        }

        #endregion
    }
}
