using Sollavo.Core;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Structure.Generic.StoredItem;

namespace Sollavo.Runtime.Structure.Manifests
{
    /// <summary>
    /// Locates versioned application records and the form master metadata repository for this
    /// installation.
    /// </summary>
    public interface IManifestServer
    {
        /// <summary>
        /// Gets the application's version descriptor.
        /// </summary>
        IStoredItemDescriptor AppRecord(string year, string type, bool bCurrent);

        /// <summary>
        /// Gets an instance of an ForemMasterMetadataRepository from an appropriate storage location.
        /// </summary>
        IFormMasterMetadataRepository FormMasterMetadataRepository();
    }
}
