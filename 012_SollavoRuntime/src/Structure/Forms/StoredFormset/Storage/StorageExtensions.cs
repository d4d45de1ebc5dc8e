using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Backup.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    /// <summary>
    /// A formset's container is keyed by the formset's Guid as text; a backup copy's by its
    /// versioned id.
    /// </summary>
    internal static class StorageExtensions
    {
        public static FormsetId ToFormsetId(this ContainerKey innerKey)
        {
            return FormsetBackupId.FromVersionedId(innerKey.ItemId.AsString)
                ?? FormsetId.Parse(innerKey.ItemId.AsString, new StorageFormsetIdParser());
        }

        public static ContainerKey ToContainerKey(this FormsetId outerKey, string type)
        {
            var backupId = outerKey as FormsetBackupId;
            return ContainerKey.Create(type, backupId != null ? backupId.ToVersionedId() : (Variant)outerKey.Id.ToString());
        }
    }
}
