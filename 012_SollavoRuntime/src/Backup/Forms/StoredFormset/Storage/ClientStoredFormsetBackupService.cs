/*
 * Backs up and restores stored formsets between a live repository and a backup repository,
 * overriding the storage steps of StoredFormsetBackupServiceBase. A backup loads the live formset,
 * passes its Guid and last version to AddBackupMetadata, and saves it under a FormsetBackupId. A
 * restore loads a backup and takes the original Guid from its metadata, or a fresh Guid for a
 * copy. It then calls RemoveBackupMetadata and saves into the live repository. Other version
 * bookkeeping reaches backups through keys rebuilt by CreateBackupId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.StoredFormset;

namespace Sollavo.Runtime.Backup.Forms.StoredFormset.Storage
{
    public class ClientStoredFormsetBackupService : StoredFormsetBackupServiceBase
    {
        #region Constructor

        /// <summary>
        /// Passes null for the configuration and both repositories, so they must be set before any
        /// backup or restore call uses them.
        /// </summary>
        public ClientStoredFormsetBackupService(Variant id)
            : this(id, null, null, null)
        {
        }

        public ClientStoredFormsetBackupService(Variant id, IBackupServiceConfiguration configuration
            , IStoredFormsetRepository itemRepository
            , IStoredFormsetRepository backupItemRepository) : base(id)
        {
            Configuration = configuration;

            ItemRepository = itemRepository;
            BackupItemRepository = backupItemRepository;
        }

        #endregion

        #region Implementation

        protected override IEnumerable<IFormsetDescriptor> GetDescriptors()
        {
            return ItemRepository.FormsetDescriptors;
        }

        protected override IEnumerable<IFormsetDescriptor> GetBackupDescriptors()
        {
            return BackupItemRepository.FormsetDescriptors;
        }


        /// <summary>
        /// Only the Guid is returned, so a FormsetBackupId's name and version are dropped.
        /// </summary>
        protected override Variant IdToVariant(FormsetId id)
        {
            return id.Id;
        }

        protected override FormsetId CreateItemBackupId(FormsetId innerId, String name, Int32 version)
        {
            return new FormsetBackupId(innerId, name, version);
        }

        /// <summary>
        /// The two-argument constructor records version -1.
        /// </summary>
        protected override FormsetId CreateNonVersionedItemId(FormsetId innerId, string name)
        {
            return new FormsetBackupId(innerId, name);
        }

        /// <summary>
        /// When no live formset has this id, FirstOrDefault returns null and BackupItem does
        /// nothing.
        /// </summary>
        protected override void Backup(FormsetId id)
        {
            BackupItem(ItemRepository.StoredFormsets.Items
                                                .FirstOrDefault(i =>
                                                                i.Id.Equals(id)));
        }

        protected virtual void BackupItem(IStoredFormset storedItem)
        {
            if (storedItem == null)
                return;

            // A MaxVersionCount of zero or less turns backups off.
            if (Configuration.MaxVersionCount <= 0)
                return;

            var backedUpDescenders = GetBackedUpItemDescriptorsQuery(storedItem.Id);
            // The last descriptor in the base query counts as the newest backup; with none, null
            // metadata goes to GetBackupItemVersion.
            var mostRecentBackup = backedUpDescenders.LastOrDefault();
            var lastVersion = GetBackupItemVersion(mostRecentBackup == null ? null : mostRecentBackup.Metadata);

            var item = storedItem.LoadSecure();
            AddBackupMetadata(item.MetadataValues, storedItem.Id.Id, lastVersion);

            var name = GetNameMetadata(item.AsMetadata());
            var backupId = CreateBackupId(storedItem.Id, name, lastVersion);

            bool isDirty;
            // An existing backup under this key is reused, otherwise one is created; isDirty is
            // ignored.
            IStoredFormset backup = BackupItemRepository.StoredFormsets.GetOrCreateItem(backupId, out isDirty);

            backup.Save(item);
        }

        protected override void Restore(FormsetId backupId, bool asCopy)
        {
            var desc = GetBackupDescriptor(backupId);
            if (desc == null)
                throw new ArgumentOutOfRangeException(
                    "Unable to restore item.  Backup Id was not found in the backup repository.");

            RestoreItem(BackupItemRepository.StoredFormsets.GetItem(desc.Id), asCopy);
        }

        protected virtual void RestoreItem(IStoredFormset backupStoredItem, bool asCopy)
        {
            if (backupStoredItem == null)
                return;

            bool isDirty;

            var item = backupStoredItem.LoadSecure();

            // The Guid is read before RemoveBackupMetadata runs on the same metadata.
            Guid innerId = GetBackupItemId(item.MetadataValues).AsGuid;
            // A copy gets a new Guid so it is stored apart from the original; otherwise the backup
            // goes back to the Guid it came from.
            Guid id = asCopy ? Guid.NewGuid() : innerId;
            var newId = new FormsetId(id);

            var name = GetNameMetadata(backupStoredItem.GetDescriptor().Metadata);

            if (asCopy)
                AddDuplicateNameMetadata(item.MetadataValues, name);

            RemoveBackupMetadata(item.MetadataValues);

            IStoredFormset newStoredItem = ItemRepository.StoredFormsets.GetOrCreateItem(newId, out isDirty);

            newStoredItem.Save(item);
        }

        protected override ServiceAction ConfirmRestore(FormsetId id)
        {
            if (id is FormsetBackupId)
                return base.ConfirmRestore(id);

            throw new ArgumentOutOfRangeException("No matching backup id found in backup repository.");
        }

        protected override IFormsetDescriptor GetBackupDescriptor(FormsetId id)
        {
            var backupId = id as FormsetBackupId;
            // Matching uses FormsetId equality, which compares only the Guid, plus CompareVersion;
            // Single throws InvalidOperationException when zero or several descriptors match.
            if (null != backupId)
                return GetBackupDescriptors().Single(d =>
                                                     d.Id.Equals(backupId)
                                                     && CompareVersion(((FormsetBackupId)d.Id).Version, backupId.Version));
            throw new ArgumentOutOfRangeException("No matching backup id found in backup repository.");
        }

        protected override Boolean HasExceededBackupVersionLimit(FormsetId id)
        {
            var backedUpDescenders = GetBackedUpItemDescriptorsQuery(id);

            var count = backedUpDescenders.Count();

            // The test is strictly greater: with a limit of 3, three backups pass and four exceed
            // it.
            return count > Configuration.MaxVersionCount;
        }

        protected override void ChangeKey(FormsetId id, String name, Int32 currentVersion, Int32 newVersion)
        {
            // Re-keys one backup from currentVersion to newVersion, for example from 2 to 1, and
            // keeps the id and name.
            var backedUpId = CreateBackupId(id, name, currentVersion);
            var newBackupId = CreateBackupId(id, name, newVersion);

            BackupItemRepository.StoredFormsets.ChangeKey(backedUpId, newBackupId);
        }

        protected override void UpdateBackedUpItemVersionMetadata(FormsetId id, string name, int newVersion)
        {
            bool isDirty;
            var possibleOldestBackupId = CreateBackupId(id, name, newVersion);
            // Creates an item when none exists under the newVersion key, then writes
            // BackupVersionCount into that stored item's own metadata and saves it.
            IStoredFormset storedItem = BackupItemRepository.StoredFormsets.GetOrCreateItem(possibleOldestBackupId, out isDirty);

            var item = storedItem.LoadSecure();
            item.MetadataValues.GetOrCreateItem(StorageMetadata.BackupVersionCount, out isDirty).Value = newVersion;
            storedItem.Save(item);
        }

        protected override void DeleteBackupItem(FormsetId id, string name, int version)
        {
            var backupId = CreateBackupId(id, name, version);
            // The rebuilt key must match the id, name and version the backup was stored under.
            BackupItemRepository.StoredFormsets.Delete(backupId);
        }

        protected override IEnumerable<IMetadata> GetBackedUpItemMetadata(FormsetId id)
        {
            return GetBackedUpItemDescriptorsQuery(id).Select(desc => desc.Metadata);
        }

        #endregion
    }
}
