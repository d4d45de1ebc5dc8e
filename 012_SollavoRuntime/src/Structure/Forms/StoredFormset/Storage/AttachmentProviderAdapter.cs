/*
 * Exposes storage containers as attachments: AttachmentProviderAdapter maps Variant ids to
 * container keys of type "Attachments" and wraps each container in an AttachmentAdapter. An
 * attachment's bytes live in one child item of the container under a fixed key. Its metadata is
 * loaded lazily and written back only by an explicit SaveMetadata call.
 */
using Sollavo.Core.Collections;
using Sollavo.Core.IO;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Data;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    public class AttachmentAdapter : IAttachment
    {
        private const string AttachmentDataItemType = "AttachmentData";
        private const string AttachmentDataId = "AttachmentData";
        private readonly IContainer _container;
        private Sollavo.Core.Metadata.ItemProviderMetadata _metadata;

        public AttachmentAdapter(IContainer innerItem)
        {
            if (innerItem == null) throw new System.ArgumentNullException("innerItem", "innerItem is null.");
            _container = innerItem;
        }

        public Variant Id
        {
            get { return _container.Id.ItemId; }
        }

        public byte[] ReadData()
        {
            // A container with no data item reads as an empty array rather than null.
            IContainerContent content = _container.Items.GetItem(new ContainerKey(AttachmentDataItemType, AttachmentDataId));
            if (content == null)
                return new byte[] { };
            return content.ReadData();
        }

        public void WriteData(byte[] data)
        {
            bool created;
            // Creates the data item on the first write. The created flag goes unused because the
            // write is the same either way.
            IContainerContent content = _container.Items.GetOrCreateItem(new ContainerKey(AttachmentDataItemType, AttachmentDataId), out created);
            content.WriteData(data);
        }

        public IMetadata Metadata
        {
            get
            {
                // Loaded once and cached, so later calls return the same object along with its
                // unsaved edits.
                if (_metadata == null)
                    _metadata = new Sollavo.Core.Metadata.ItemProviderMetadata(_container.LoadMetadata());
                return _metadata;
            }
        }

        public void SaveMetadata()
        {
            // Does nothing when Metadata was never read, since no edits can exist then.
            if (_metadata != null)
                _container.SaveMetadata(_metadata.InnerItemProvider);
        }
    }

    public class AttachmentProviderAdapter : ItemProviderAdapter<ContainerKey, Variant, IContainer, IAttachment>
    {
        public AttachmentProviderAdapter(IItemProvider<ContainerKey, IContainer> inner)
            : base(inner)
        {
        }

        protected override IAttachment WrapItem(IContainer innerItem)
        {
            return new AttachmentAdapter(innerItem);
        }

        protected override Variant WrapKey(ContainerKey innerKey)
        {
            return innerKey.ItemId;
        }

        protected override ContainerKey UnWrapKey(Variant outerKey)
        {
            return ContainerKey.Create("Attachments", outerKey);
        }
    }
}
