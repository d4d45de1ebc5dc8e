/*
 * Exposes one form master kept in a storage container. Its Id is derived once in the constructor
 * from the container's id, while the descriptor is rebuilt from stored metadata on every access.
 * Static calculations and presentation each live in one container item, keyed ("StaticCalcs",
 * "Default") and ("Presentation", "Default"). Each load or save gets or creates that item and
 * wraps it in an adapter that reads or writes the data, so even a load creates the item when it is
 * missing.
 */
using System;
using Sollavo.Core.Storage;
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
    public class ContainerBasedFormMasterAdaptor : IStoredFormMaster
    {
        private readonly IContainer _container;
        private readonly IRuntimeFunctionLibrary _functionLibrary;
        private readonly Func<Presentation.IFormPresentation> _presentationFactory;
        private readonly Func<FormMasterId, Static.IStaticCalcForm> _calcFactory;
        private readonly FormMasterId _id;
        private readonly Calculation.Values.Services.IArrayCreator _arrayCreator;

        public ContainerBasedFormMasterAdaptor(IContainer container,
            IRuntimeFunctionLibrary functionLibrary,
            Func<Presentation.IFormPresentation> presentationFactory,
            Func<FormMasterId, Static.IStaticCalcForm> calcFactory,
            Calculation.Values.Services.IArrayCreator arrayCreator)
        {
            _container = container;
            _arrayCreator = arrayCreator;
            _functionLibrary = functionLibrary;
            _presentationFactory = presentationFactory;
            _calcFactory = calcFactory;
            // Fixed at construction, so later changes to the container id are not seen.
            _id = _container.Id.ToFormMasterId();
        }

        public FormMasterId Id
        { get { return _id; } }
        public IFormMasterDescriptor Descriptor
        {
            get
            {
                // Loads the metadata again on each access, so repeated reads pick up saved changes
                // but cost a load each time.
                return new FormMasterDescriptorAdaptor(Id, new Core.Metadata.MetadataAdapter(_container.LoadMetadata()));
            }
        }

        /// <summary>
        /// Writes the descriptor's metadata back into the container that backs this master.
        /// </summary>
        public void UpdateDescriptor(IFormMasterDescriptor descriptor)
        { _container.SaveMetadata(descriptor.Metadata.AsItemProvider()); }

        public Static.IStaticCalcForm LoadStaticCalcs()
        {
            bool created;
            // Creating the item on load means a fresh master yields whatever the adapter reads
            // from an empty item.
            var previousSet = _container.Items.GetOrCreateItem(ContainerKey.Create("StaticCalcs", "Default"), out created);
            var source = new StaticCalcsContainerItemAdapter(previousSet, _functionLibrary, _calcFactory, _arrayCreator);
            return source.Read();
        }

        public void SaveStaticCalcs(Static.IStaticCalcForm data, Action<Static.IStaticCalcForm, IFormMasterDescriptor> updateFormMasterDescriptor)
        {
            bool created;
            // Uses the same key as LoadStaticCalcs so a save is read back by the next load.
            var previousSet = _container.Items.GetOrCreateItem(ContainerKey.Create("StaticCalcs", "Default"), out created);
            var source = new StaticCalcsContainerItemAdapter(previousSet, _functionLibrary, _calcFactory, _arrayCreator);
            source.Write(data);
        }

        public Presentation.IFormPresentation LoadFormPresentation()
        {
            bool created;
            // The presentation factory is passed through so the adapter can build the object it
            // fills in.
            var previousSet = _container.Items.GetOrCreateItem(ContainerKey.Create("Presentation", "Default"), out created);
            var source = new FormPresentationContainerContentAdapter(previousSet, _presentationFactory);
            return source.Read();
        }

        public void SaveFormPresentation(Presentation.IFormPresentation data, Action<Presentation.IFormPresentation, IFormMasterDescriptor> updateFormMasterDescriptor)
        {
            bool created;
            var previousSet = _container.Items.GetOrCreateItem(ContainerKey.Create("Presentation", "Default"), out created);
            var source = new FormPresentationContainerContentAdapter(previousSet, _presentationFactory);
            source.Write(data);
        }
    }
}
