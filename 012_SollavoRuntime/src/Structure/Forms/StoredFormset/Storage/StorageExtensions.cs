using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Backup;
using Sollavo.Runtime.Backup.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.Storage
{
    /// <summary>
    /// A formset's container is keyed by the formset's Guid as text; a backup copy's by the
    /// VersionedId of its Guid, name and version, so each version of a backup is kept apart.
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
            return ContainerKey.Create(type, backupId != null ? new VersionedId(backupId.Id, backupId.Name, backupId.Version).Id : (Variant)outerKey.Id.ToString());
        }
    }
}
