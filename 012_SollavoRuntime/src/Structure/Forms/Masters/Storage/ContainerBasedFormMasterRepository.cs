/*
 * Manages form masters stored as child items of type "Master" in a container. Masters and
 * Descriptors build new adapters over the container's children on each access, so they reflect the
 * container at call time. When a change source is given, its added and deleted container keys are
 * converted to form master ids and passed on through two subjects. Dispose completes both subjects
 * and then disposes the change source.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Static;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
    public class ContainerBasedFormMasterRepository : IFormMasterRepository, IContainerObservableChanges<FormMasterId>
    {
        /// <summary>
        /// Child item type that marks a container entry as a form master; used for both lookup and
        /// key creation.
        /// </summary>
        private const string ItemType = "Master";
        private readonly IContainer _container;
        private readonly IContainerObservableChanges<ContainerKey> _containerObservable;
        private readonly IRuntimeFunctionLibrary _functionLibrary;
        private readonly Func<Presentation.IFormPresentation> _formPresentationFactory;
        private readonly Func<FormMasterId, IStaticCalcForm> _calcFactory;
        private readonly IArrayCreator _arrayCreator;
        /// <summary>
        /// Relays container events as FormMasterId; without a change source these only ever
        /// complete on Dispose.
        /// </summary>
        private readonly Subject<FormMasterId> _itemsAdded = new Subject<FormMasterId>();
        private readonly Subject<FormMasterId> _itemsDeleted = new Subject<FormMasterId>();

        public ContainerBasedFormMasterRepository(IContainer container,
            IContainerObservableChanges<ContainerKey> containerObservable,
            IRuntimeFunctionLibrary functionLibrary,
            Func<Presentation.IFormPresentation> formPresentationFactory,
            Func<FormMasterId, IStaticCalcForm> calcFactory,
            IArrayCreator arrayCreator)
        {
            _container = container;
            _arrayCreator = arrayCreator;
            _functionLibrary = functionLibrary;
            _formPresentationFactory = formPresentationFactory;
            _calcFactory = calcFactory;
            _containerObservable = containerObservable;
            // The change source is optional, and Dispose checks for null in the same way.
            if (_containerObservable != null)
            {
                _containerObservable.ItemsAdded.Subscribe(id =>
                {
                    _itemsAdded.OnNext(id.ToFormMasterId());
                });
                _containerObservable.ItemsDeleted.Subscribe(id =>
                {
                    _itemsDeleted.OnNext(id.ToFormMasterId());
                });
            }
        }

        public Core.Collections.IItemProvider<FormMasterId, IStoredFormMaster> Masters
        { get { return new FormMasterItemProviderAdapter(_container.ChildrenOfType(ItemType), _functionLibrary, _formPresentationFactory, _calcFactory, _arrayCreator); } }

        public System.Linq.IQueryable<IFormMasterDescriptor> Descriptors
        {
            get
            {
                var source = new ContainerItemDescriptorAdapter(_container.ChildrenOfType(ItemType));
                return source.QueryableItems;
            }
        }

        public void UpdateDescriptor(IFormMasterDescriptor descriptor)
        {
            // The key is built from the descriptor id plus ItemType, so the child must already
            // exist under that type.
            var item = _container.ChildrenOfType(ItemType).GetItem(descriptor.Id.ToContainerKey(ItemType));
            item.SaveMetadata(descriptor.Metadata.AsItemProvider());
        }

        public IFormMasterDescriptor GetDescriptorById(FormMasterId id)
        {
            // Scans the descriptor query and returns null when no id matches.
            return Descriptors.FirstOrDefault(d => d.Id.Equals(id));
        }

        public void Dispose()
        {
            // Completing the subjects first lets subscribers finish before the source is disposed.
            _itemsAdded.OnCompleted();
            _itemsDeleted.OnCompleted();

            _containerObservable?.Dispose();
        }

        public IObservable<FormMasterId> ItemsAdded { get { return _itemsAdded; } }
        public IObservable<FormMasterId> ItemsDeleted { get { return _itemsDeleted; } }
    }
}
