using System.IO;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    /// <summary>
    /// One stored formset backed by its own container: the container's metadata is the
    /// descriptor (with the password's salt and hash), a "FormsetData" content holds the data in
    /// the packed binary format, and an "Attachments" container the attachments.
    /// </summary>
    public class StoredFormsetContainerAdapter : IStoredFormset
    {
        private static readonly ContainerKey DataKey = ContainerKey.Create("FormsetData", "Default");
        private readonly IContainer _container;
        private readonly IFormsetDataFactory _factory;
        private readonly IArrayCreator _arrayCreator;

        public StoredFormsetContainerAdapter(IContainer container, IFormsetDataFactory factory, IArrayCreator arrayCreator)
        {
            _container = container;
            _factory = factory;
            _arrayCreator = arrayCreator;
        }

        public FormsetId Id
        {
            get { return _container.Id.ToFormsetId(); }
        }

        private IItemProvider<Variant, IAttachment> _attachments;

        public IItemProvider<Variant, IAttachment> Attachments
        {
            get { return _attachments ?? (_attachments = new AttachmentProviderAdapter(_container.ChildrenOfType("Attachments"))); }
        }

        public IFormsetDescriptor GetDescriptor()
        {
            return new FormsetDescriptor(Id, new ItemProviderMetadata(_container.LoadMetadata()));
        }

        /// <summary>
        /// A wrong password throws InvalidCredentialException before anything is read.
        /// </summary>
        public IFormsetData Load(string password = null)
        {
            var descriptor = GetDescriptor();
            descriptor.Verify(password);
            return Read(descriptor);
        }

        public IFormsetData Load(string salt, string hash)
        {
            var descriptor = GetDescriptor();
            descriptor.Verify(salt, hash);
            return Read(descriptor);
        }

        /// <summary>
        /// The data carries the descriptor's metadata, so saving it again keeps the password.
        /// </summary>
        private IFormsetData Read(IFormsetDescriptor descriptor)
        {
            IFormsetData data = _factory.Create(Id.ToString(), new MemoryAttachmentProviderDecorator(Attachments));
            IContainerContent content = _container.Items.GetItem(DataKey);
            if (content != null)
            {
                using (var stream = new MemoryStream(content.ReadData()))
                    data.ReadFromStream(stream, _arrayCreator);
            }
            MetadataSynchronizer.Synchronize(descriptor.Metadata, data);
            _container.Close();
            return data;
        }

        public void Save(IFormsetData data)
        {
            data.PrepareForSave();
            _container.SaveMetadata(data.MetadataValues);

            bool created;
            IContainerContent content = _container.Items.GetOrCreateItem(DataKey, out created);
            using (var stream = new MemoryStream())
            {
                data.WriteToStream(stream);
                content.WriteData(stream.ToArray());
            }
            SaveAttachments(data.Attachments as MemoryAttachmentProviderDecorator);
            _container.Close();
        }

        /// <summary>
        /// Attachments kept elsewhere (a new formset's, in memory, or another formset's, as a
        /// backup's or a restore's) are copied into this formset's container; the decorator then
        /// works on the container's.
        /// </summary>
        private void SaveAttachments(MemoryAttachmentProviderDecorator memoryDecorator)
        {
            if (memoryDecorator == null)
                return;
            if (memoryDecorator.Inner == Attachments)
            {
                memoryDecorator.CommitToInnerProvider();
                return;
            }
            foreach (IAttachment a in memoryDecorator.Items)
            {
                IAttachment physicalAttachment = Attachments.GetItem(a.Id, true);
                physicalAttachment.WriteData(a.ReadData());
                a.Metadata.CopyTo(physicalAttachment.Metadata);
                physicalAttachment.SaveMetadata();
            }
            memoryDecorator.Reset(Attachments);
        }
    }
}
