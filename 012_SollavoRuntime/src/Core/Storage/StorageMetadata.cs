using Sollavo.Core.Metadata;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// The metadata keys that stored items and containers carry.
    /// </summary>
    public static class StorageMetadata
    {
        public static readonly MetadataKey PasswordSalt = Register("PasswordSalt");
        public static readonly MetadataKey PasswordHash = Register("PasswordHash");

        private static MetadataKey Register(string name)
        {
            return MetadataTypeDescriptorRegistry.Parse(name)
                ?? MetadataTypeDescriptorRegistry.GenerateDynamicDescriptor<string>(name);
        }
    }
}
