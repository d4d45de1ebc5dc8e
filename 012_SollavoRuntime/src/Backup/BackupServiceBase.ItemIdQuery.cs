using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Identity;

namespace Sollavo.Runtime.Backup
{
    /// <summary>
    /// The rest of the backup service base: how a backup finds its live item, and the item names
    /// the results carry.
    /// </summary>
    public abstract partial class BackupServiceBase<TDescriptor, TId, TValue>
    {
        /// <summary>
        /// The ids of the live items a backup was taken from: those whose id is the BackupId the
        /// backup carries in its metadata. A backup without one matches no live item.
        /// </summary>
        /// <param name="backupDescriptor">The backup descriptor.</param>
        /// <returns></returns>
        protected virtual IEnumerable<TId> ItemIdQuery(TDescriptor backupDescriptor)
        {
            var innerId = GetBackedUpItemId(backupDescriptor.Metadata);
            return GetDescriptors().Where(d => IdToVariant(d.Id).Equals(innerId)).Select(d => d.Id);
        }

        /// <summary>
        /// The name of the live item with the id; an empty string when there is none, since this
        /// also names the item of a failed backup.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        protected virtual string GetItemName(TId id)
        {
            return GetName(GetDescriptors(), id);
        }

        /// <summary>
        /// The name of the backup with the id; an empty string when there is none, since this
        /// names the item of a failed restore.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        protected virtual string GetBackupItemName(TId id)
        {
            return GetName(GetBackupDescriptors(), id);
        }

        private static string GetName(IEnumerable<TDescriptor> descriptors, TId id)
        {
            var descriptor = descriptors.FirstOrDefault(d => id.Equals(d.Id));
            return descriptor == null ? string.Empty : GetNameMetadata(descriptor.Metadata);
        }
    }
}
