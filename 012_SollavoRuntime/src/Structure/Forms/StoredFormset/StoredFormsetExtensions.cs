using Sollavo.Core.Storage;
using Sollavo.Runtime.Structure.Forms.Data;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset
{
    public static class StoredFormsetExtensions
    {
        /// <summary>
        /// Loads a formset without its password, through the salt and hash its own descriptor
        /// stores (as backup and restore do); a formset with no password loads as it is.
        /// </summary>
        public static IFormsetData LoadSecure(this IStoredFormset storedFormset)
        {
            var metadata = storedFormset.GetDescriptor().Metadata;
            if (!metadata.HasValue(StorageMetadata.PasswordHash))
                return storedFormset.Load(null);
            return storedFormset.Load(metadata.GetValue(StorageMetadata.PasswordSalt).AsString,
                metadata.GetValue(StorageMetadata.PasswordHash).AsString);
        }
    }
}
