/*
 * Pairs a form master id with its metadata, both set once at construction. The container-based
 * descriptor adapter builds one of these for each stored container and hands it out as a
 * descriptor.
 */
using Sollavo.Core.Identity;
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
    public class FormMasterDescriptorAdaptor : IFormMasterDescriptor
    {
        private readonly FormMasterId _id;
        private readonly IMetadata _metadata;

        public FormMasterDescriptorAdaptor(FormMasterId id, IMetadata metadata)
        {
            this._id = id;
            _metadata = metadata;
        }

        public IMetadata Metadata
        {
            get { return _metadata; }
        }

        public FormMasterId Id
        {
            get { return this._id; }
        }
    }
}
