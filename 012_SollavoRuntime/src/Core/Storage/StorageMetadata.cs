using Sollavo.Core.Metadata;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// The metadata keys that stored items and containers carry: the password of a stored item,
    /// how often and when it was saved, and, on a backup copy, the id it was copied from, its
    /// version and the saves of the original at the time.
    /// </summary>
    public static class StorageMetadata
    {
        public static readonly MetadataKey PasswordSalt = Register("PasswordSalt");
        public static readonly MetadataKey PasswordHash = Register("PasswordHash");
        public static readonly MetadataKey SavedCount = Register("SavedCount");
        public static readonly MetadataKey SavedLast = Register("SavedLast");
        public static readonly MetadataKey BackupId = Register("BackupId");
        public static readonly MetadataKey BackupVersionCount = Register("BackupVersionCount");
        public static readonly MetadataKey BackupSavedCount = Register("BackupSavedCount");
        public static readonly MetadataKey BackupSavedLast = Register("BackupSavedLast");

        private static MetadataKey Register(string name)
        {
            return MetadataTypeDescriptorRegistry.Parse(name)
                ?? MetadataTypeDescriptorRegistry.GenerateDynamicDescriptor<string>(name);
        }
    }
}
