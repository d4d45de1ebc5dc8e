using System.Runtime.Serialization;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Represents the kind of change that took place when the metadata of an item changed.
    /// </summary>
    [DataContract]
    public enum MetadataChangeKind
    {
        /// <summary>
        /// The item's metadata was changed.
        /// </summary>
        [EnumMember]
        Modify,
        /// <summary>
        /// The item's metadata was deleted.
        /// </summary>
        [EnumMember]
        Delete,
    }
}
