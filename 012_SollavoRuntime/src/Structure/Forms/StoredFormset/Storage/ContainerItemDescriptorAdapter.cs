/*
 * Presents a container's children as formset descriptors keyed by FormsetId. Each descriptor is
 * built from the child's id and an ItemProviderMetadata over the metadata the child loads. Keys
 * convert both ways through ToFormsetId and ToContainerKey, and QueryableItems exposes the wrapped
 * items for LINQ queries such as the repository's descriptor lookup.
 */
using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.IO;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    public class ContainerItemDescriptorAdapter : ItemProviderAdapter<ContainerKey, FormsetId, IContainer, IFormsetDescriptor>, IQueryableItemProvider<FormsetId, IFormsetDescriptor>
    {
        public ContainerItemDescriptorAdapter(IItemProvider<ContainerKey, IContainer> inner)
            : base(inner)
        {

        }

        protected override IFormsetDescriptor WrapItem(IContainer innerItem)
        {
            // Each wrap loads the metadata anew and yields a new descriptor over it.
            IItemProvider<MetadataKey, IMetadataValue> metaItemProvider = innerItem.LoadMetadata();
            return new FormsetDescriptor(innerItem.Id.ToFormsetId(), new ItemProviderMetadata(metaItemProvider));
        }

        protected override FormsetId WrapKey(ContainerKey innerKey)
        {
            return innerKey.ToFormsetId();
        }

        protected override ContainerKey UnWrapKey(FormsetId outerKey)
        {
            // Maps ids to the "Formset" item type, the type of the children the repository reads.
            return outerKey.ToContainerKey("Formset");
        }

        public IQueryable<IFormsetDescriptor> QueryableItems
        {
            get { return Items.AsQueryable(); }
        }
    }
}
