using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Storage;
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
    /// <summary>
    /// Read-Only <see cref="IItemProvider{FormMasterId,IFormMasterDescriptor}"/> that provides a view of <see cref="IFormMasterDescriptor"/>
    /// items within an underlying contianer provider
    /// </summary>
    public class ContainerItemDescriptorAdapter 
        : ItemProviderAdapter<ContainerKey, FormMasterId, IContainer, IFormMasterDescriptor>, IQueryableItemProvider<FormMasterId, IFormMasterDescriptor>
    {
        /// <summary>
        /// Each stored container becomes a descriptor built from its metadata alone. The master
        /// content is not read.
        /// </summary>
        public ContainerItemDescriptorAdapter(IItemProvider<ContainerKey, IContainer> inner)
            : base(inner)
        {
        }

        protected override IFormMasterDescriptor WrapItem(IContainer innerItem)
        {
            // The metadata is loaded when each item is wrapped, so enumerating Items reads every
            // container's metadata.
            IItemProvider<MetadataKey, IMetadataValue> metadata = innerItem.LoadMetadata();
            FormMasterId formMasterId = innerItem.Id.ToFormMasterId();
            return new FormMasterDescriptorAdaptor(formMasterId, new ItemProviderMetadata(metadata));
        }

        protected override FormMasterId WrapKey(ContainerKey innerKey)
        {
            return innerKey.ToFormMasterId();
        }

        protected override ContainerKey UnWrapKey(FormMasterId outerKey)
        {
            // Descriptors are read from the stored master containers, so the key uses the "Master"
            // type for the same master id.
            return outerKey.ToContainerKey("Master");
        }

        public IQueryable<IFormMasterDescriptor> QueryableItems
        {
            // This queries in memory over Items, so nothing is handed to the store.
            get { return Items.AsQueryable(); }
        }
    }
}
