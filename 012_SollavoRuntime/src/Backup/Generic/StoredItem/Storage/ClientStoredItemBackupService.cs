/*
 * Backs up and restores stored items of a metadata-bearing type TItem, keyed by Variant, between a
 * live repository and a backup repository through generic repositories. A backup loads the live
 * item, passes its id and last version to AddBackupMetadata, and saves it under a VersionedId key.
 * A restore takes the original id from the backup's metadata, or a new Guid for a copy, calls
 * RemoveBackupMetadata and saves into the live repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Generic.StoredItem;

namespace Sollavo.Runtime.Backup.Generic.StoredItem.Storage
{
    public class ClientStoredItemBackupService<TItem> :
        BackupServiceBase<IStoredItemDescriptor, Variant, Variant>
        where TItem : IMetadataItemProvider, new()
    {
        #region Constructor

        /// <summary>
        /// Leaves the configuration and both repositories null; the public setters let the
        /// repositories be assigned afterwards.
        /// </summary>
        public ClientStoredItemBackupService(Variant id)
            : this(id, null, null, null)
        {
        }

        public ClientStoredItemBackupService(Variant id, IBackupServiceConfiguration configuration
            , IStoredItemRepository<TItem> itemRepository
            , IStoredItemRepository<TItem> backupItemRepository) : base(id)
        {
            Configuration = configuration;

            ItemRepository = itemRepository;
            BackupItemRepository = backupItemRepository;
        }

        #endregion

        #region Interface

        public virtual IStoredItemRepository<TItem> ItemRepository { get; set; }
        public virtual IStoredItemRepository<TItem> BackupItemRepository { get; set; }

        #endregion

        #region Implementation

        protected override IEnumerable<IStoredItemDescriptor> GetDescriptors()
        {
            return ItemRepository.Descriptors;
        }

        protected override IEnumerable<IStoredItemDescriptor> GetBackupDescriptors()
        {
            return BackupItemRepository.Descriptors;
        }

        protected override Variant IdToVariant(Variant id)
        {
            return id;
        }

        protected override Variant CreateItemBackupId(Variant innerId, String name, Int32 version)
        {
            // The backup key is the Id of a VersionedId; the non-versioned form below passes -1,
            // the same marker FormsetBackupId uses.
            return new VersionedId(innerId, name, version).Id;
        }

        protected override Variant CreateNonVersionedItemId(Variant innerId, string name)
        {
            return new VersionedId(innerId, name, -1).Id;
        }

        protected override void Backup(Variant id)
        {
            // When no live item has this id, FirstOrDefault returns null and BackupItem returns
            // without writing.
            BackupItem(ItemRepository.Items.Items
                                                .FirstOrDefault(i =>
                                                                i.Id.Equals(id)));
        }

        protected virtual void BackupItem(IStoredItem<TItem> storedItem)
        {
            if (storedItem == null)
                return;

            // A MaxVersionCount of zero or less disables backups.
            if (Configuration.MaxVersionCount <= 0)
                return;

            var backedUpDescenders = GetBackedUpItemDescriptorsQuery(storedItem.Id);
            var mostRecentBackup = backedUpDescenders.LastOrDefault();
            // With no earlier backup, null metadata goes to GetBackupItemVersion.
            var lastVersion = GetBackupItemVersion(mostRecentBackup == null ? null : mostRecentBackup.Metadata);

            var item = storedItem.Load();
            AddBackupMetadata(item.MetadataValues, storedItem.Id, lastVersion);

            var name = GetNameMetadata(item.AsMetadata());
            var backupId = CreateBackupId(storedItem.Id, name, lastVersion);

            bool isDirty;
            // isDirty is ignored; an existing backup under the same key is reused and Save is
            // called on it.
            IStoredItem<TItem> backupItem = BackupItemRepository.Items.GetOrCreateItem(backupId, out isDirty);

            backupItem.Save(item);
        }

        protected override void Restore(Variant backupId, bool asCopy)
        {
            // Looks the backup up directly by id, without the FormsetBackupId type check the
            // formset service applies.
            var backupDesc = BackupItemRepository.GetDescriptorById(backupId);
            if (backupDesc == null)
                throw new ArgumentOutOfRangeException(
                    "Unable to restore item.  Backup Id was not found in the backup repository.");

            RestoreItem(BackupItemRepository.Items.GetItem(backupDesc.Id), asCopy);
        }

        protected virtual void RestoreItem(IStoredItem<TItem> backupStoredItem, bool asCopy)
        {
            if (backupStoredItem == null)
                return;

            bool isDirty;

            var item = backupStoredItem.Load();

            // The original id is read from the backup's metadata before RemoveBackupMetadata runs
            // on it. A copy instead gets a new Guid and, unlike the formset service, no
            // duplicate-name metadata.
            Guid id = asCopy ? Guid.NewGuid() : GetBackupItemId(item.MetadataValues).AsGuid;

            RemoveBackupMetadata(item.MetadataValues);

            IStoredItem<TItem> storedItem = ItemRepository.Items.GetOrCreateItem(id, out isDirty);

            storedItem.Save(item);
        }

        protected override IStoredItemDescriptor GetBackupDescriptor(Variant id)
        {
            return BackupItemRepository.GetDescriptorById(id);
        }

        protected override Boolean HasExceededBackupVersionLimit(Variant id)
        {
            var backedUpDescenders = GetBackedUpItemDescriptorsQuery(id);

            var count = backedUpDescenders.Count();

            // Returns true only when the backup count is above MaxVersionCount, for example 4
            // backups against a limit of 3.
            return count > Configuration.MaxVersionCount;
        }

        protected override void ChangeKey(Variant id, String name, Int32 currentVersion, Int32 newVersion)
        {
            var backedUpId = CreateBackupId(id, name, currentVersion);
            var newBackupId = CreateBackupId(id, name, newVersion);

            // Re-keys a backup from one version to another in place, for example version 2
            // becoming 1.
            BackupItemRepository.Items.ChangeKey(backedUpId, newBackupId);
        }

        protected override void UpdateBackedUpItemVersionMetadata(Variant id, string name, int newVersion)
        {
            var possibleOldestBackupId = CreateBackupId(id, name, newVersion);
            // Uses the key for newVersion, so the backup must already be stored under it.
            var storedItemDescriptor = BackupItemRepository.GetDescriptorById(possibleOldestBackupId);
            
            // Only the descriptor's metadata is updated; the stored item content is neither loaded
            // nor saved, unlike the formset service.
            storedItemDescriptor.Metadata.SetValue(StorageMetadata.BackupVersionCount, newVersion);
            BackupItemRepository.UpdateDescriptor(storedItemDescriptor);
        }

        protected override void DeleteBackupItem(Variant id, string name, int version)
        {
            // The key is rebuilt from the id, name and version, which must all match those used
            // when the backup was created.
            var backupId = CreateBackupId(id, name, version);
            BackupItemRepository.Items.Delete(backupId);
        }

        protected override IEnumerable<IMetadata> GetBackedUpItemMetadata(Variant id)
        {
            return GetBackedUpItemDescriptorsQuery(id).Select(desc => desc.Metadata);
        }


        #endregion
    }
}
