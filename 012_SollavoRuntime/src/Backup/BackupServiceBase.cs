using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Identity;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Backup
{
    /// <summary>
    /// Base class for backup services.
    /// </summary>
    /// <typeparam name="TDescriptor">The type of the descriptor.</typeparam>
    /// <typeparam name="TId">The type of the identifier.</typeparam>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    public abstract partial class BackupServiceBase<TDescriptor, TId, TValue>
        : IBackupService<TDescriptor, TId> where TDescriptor : IDescriptor<TId>
        where TId : IComparable<TId>, IEquatable<TId>
    {
        /// <summary>
        /// Holds the results of processing.
        /// </summary>
        public ObservableCollection<ServiceResult<TId, Object>> Results { get; private set; }

        /// <summary>
        /// Gets or sets the service state.
        /// </summary>
        /// <value>
        /// The service state.
        /// </value>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets or sets the restore filter.
        /// </summary>
        /// <value>
        /// The restore filter.
        /// </value>
        public IRestoreFilter<TDescriptor, TId> RestoreFilter { get; set; }

        /// <summary>
        /// Confirms the restore.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        protected virtual ServiceAction ConfirmRestore(TId id)
        {
            var descriptor = GetBackupDescriptor(id);
            // A backup with no matching live item is restored without asking anyone.
            if (!IsRestoringDuplicate(descriptor)) return ServiceAction.Restore;
            // With no DuplicatingRestore handler attached, a duplicate gets the configured default
            // action without prompting.
            if (DuplicatingRestore == null) return Configuration.DefaultRestoreAction;

            // The name comes from the first live item that matches the backup, so the handler can
            // show which item would be overwritten.
            string name = GetItemName(ItemIdQuery(descriptor).FirstOrDefault());

            // The arguments start with the default action, so a handler that leaves Action alone
            // gets the default.
            var restoreEventArgs = new RestoreEventArgs<TId>(id)
            {
                Action = Configuration.DefaultRestoreAction,
                ItemName = name,
                ItemType = Id.AsString
            };

            DuplicatingRestore(this, restoreEventArgs);

            // Whatever action the handler put into the arguments decides what Restore does with
            // this item.
            return restoreEventArgs.Action;
        }

        /// <summary>
        /// Gets the name metadata.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <returns></returns>
        protected static string GetNameMetadata(IMetadata metadata)
        {
            // An item without a Name entry gives an empty string.
            return metadata.HasValue(StandardMetadataTypes.Name)
                       ? ((IValue<Variant>) metadata.GetMetadataValue(StandardMetadataTypes.Name)).Value.AsString
                       : string.Empty;
        }

        /// <summary>
        /// Occurs when restoring a duplicate item.
        /// </summary>
        public event EventHandler<RestoreEventArgs<TId>> DuplicatingRestore;

        /// <summary>
        /// Occurs when results are available.
        /// </summary>
        public event EventHandler<EventArgs> ResultsAvailable;

        /// <summary>
        /// Gets or sets the starting version number.
        /// </summary>
        /// <value>
        /// The starting version number.
        /// </value>
        public virtual int StartingVersionNumber
        {
            // Version numbering starts at 1 unless a subclass overrides it.
            get { return 1; }
        }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public IBackupServiceConfiguration Configuration { get; set; }

        #region IBackupService<TId> Members

        /// <summary>
        /// Backups the specified IDs.
        /// </summary>
        /// <param name="ids">The IDs.</param>
        public virtual void Backup(IEnumerable<TId> ids)
        {
            // Cancel and Results are reset first, so a cancel from an earlier run does not stop
            // this one. The reset does not raise ResultsAvailable.
            Cancel = false;
            Results.Clear();

            // An exception from one item is caught and recorded as Incomplete, and the loop
            // carries on with the next id.
            ids.ToList().ForEach(id =>
                                     {
                                         try
                                         {
                                             // Cancel is checked before each item, so an item
                                             // already in progress finishes. Every item left over
                                             // is still listed, as a BackupCancel failure.
                                             if (Cancel)
                                             {
                                                 Results.Add(new ServiceResult<TId, Object>(id,
                                                                                            ServiceAction.BackupCancel,
                                                                                            new Result<Object>.Failure(
                                                                                                "Backup was cancelled.")));
                                                 return;
                                             }
                                             Backup(id);
                                             // Trimming happens right after each backup, so the
                                             // new version counts toward the limit.
                                             if (HasExceededBackupVersionLimit(id))
                                                 HandleBackupVersionCountExceededLimit(id);

                                             Results.Add(new ServiceResult<TId, Object>(id,
                                                                                        ServiceAction.Backup,
                                                                                        new Result<Object>.Success(
                                                                                            "Backup was successful.")));
                                         }
                                         catch (Exception ex)
                                         {
                                             // The name is looked up only on failure, so the
                                             // result can name the item.
                                             string name = GetItemName(id);

                                             Results.Add(new ServiceResult<TId, Object>(id, name, ServiceAction.Incomplete, new Result<Object>.Failure(ex)));
                                         }
                                     });
        }

        /// <summary>
        /// Restores the specified IDs.
        /// </summary>
        /// <param name="ids">The IDs.</param>
        public virtual void Restore(IEnumerable<TId> ids)
        {
            Cancel = false;
            Results.Clear();

            ids.ToList().ForEach(id =>
                                      {
                                          try
                                          {
                                              if (Cancel)
                                              {
                                                  Results.Add(new ServiceResult<TId, Object>(id,
                                                                                             ServiceAction.RestoreCancel,
                                                                                             new Result<Object>.Failure(
                                                                                                 "Restore process was cancelled.")));
                                                  return;
                                              }
                                              // ConfirmRestore throws when no backup descriptor
                                              // matches, and that ends in the catch as an
                                              // Incomplete result.
                                              var remedy = ConfirmRestore(id);
                                              switch (remedy)
                                              {
                                                  case ServiceAction.RestoreCancel:
                                                      Results.Add(new ServiceResult<TId, Object>(id,
                                                                                                 ServiceAction.RestoreCancel,
                                                                                                 new Result<Object>.Failure(
                                                                                                     "Restore was cancelled.")));
                                                      break;
                                                  // A skip is recorded under RestoreCancel but as a
                                                  // Success, so it can be told apart from a real
                                                  // cancel.
                                                  case ServiceAction.RestoreSkip:
                                                      Results.Add(new ServiceResult<TId, Object>(id,
                                                                                                 ServiceAction.RestoreCancel,
                                                                                                 new Result<Object>.Success(
                                                                                                     "Restore was skipped.")));
                                                      break;
                                                  default:
                                                      // Any action other than cancel or skip restores the
                                                      // item, and only RestoreCopy restores it as a copy.
                                                      Restore(id, remedy == ServiceAction.RestoreCopy);
                                                      Results.Add(new ServiceResult<TId, Object>(id, remedy,
                                                                                                 new Result<Object>.
                                                                                                     Success(
                                                                                                     "Restore was successful.")));
                                                      break;
                                              }
                                          }
                                          catch (Exception ex)
                                          {
                                              // On a failed restore, the name is taken from the
                                              // backup item rather than from a live item.
                                              string name = GetBackupItemName(id);

                                              Results.Add(new ServiceResult<TId, Object>(id, name, ServiceAction.Incomplete, new Result<Object>.Failure(ex)));
                                          }
                                      });
        }

        #endregion


        /// <summary>
        /// Gets or sets the descriptors which need backing up.
        /// </summary>
        /// <value>
        /// The descriptors.
        /// </value>
        public virtual IEnumerable<TDescriptor> NeedsBackingUp
        {
            get
            {
                var descriptors = GetDescriptors().ToList();
                var backupDescriptors = GetBackupDescriptors().ToList();

                // With no backups at all, every item needs backing up and the per-item matching is
                // skipped.
                if (backupDescriptors.Count() == 0) return descriptors;

                // A descriptor is kept when it has no backup at all. It is also kept when its
                // newest backup's version count is lower than the item's SavedCount. Backups are
                // ordered by BackupVersionCount, so Last() is the highest version.
                return descriptors
                    .Select(desc =>
                            new
                                {
                                    desc,
                                    descriptors =
                                backupDescriptors.Where(k => ItemIdQuery(k).Contains(desc.Id)).OrderBy(metadata =>
                                                                                                       Convert.ToInt32(
                                                                                                           metadata.
                                                                                                               Metadata.
                                                                                                               GetMetadataValue(StorageMetadata.BackupVersionCount).
                                                                                                               Value.
                                                                                                               AsInt32))
                                })
                    .Where(t => !t.descriptors.Any() || GetBackedUpItemVersionCount(t.descriptors.Last().Metadata) < Convert.ToInt32(t.desc.Metadata.GetMetadataValue(StorageMetadata.SavedCount).Value.AsInt32))
                    .Select(t => t.desc)
                    .Distinct()
                    .ToList();
            }
        }

        /// <summary>
        /// Gets the available items for backup services.
        /// </summary>
        /// <value>
        /// The available items.
        /// </value>
        public IEnumerable<TDescriptor> AvailableForBackup
        {
            get { return GetDescriptors().ToList(); }
        }

        /// <summary>
        /// Gets the available items for restore services.
        /// </summary>
        /// <value>
        /// The available items.
        /// </value>
        public IEnumerable<TDescriptor> AvailableForRestore
        {
            get
            {
                var backupDescriptors = GetBackupDescriptors().ToList();

                // Without a filter, every backup is offered for restore.
                return RestoreFilter == null ? backupDescriptors : RestoreFilter.Filter(backupDescriptors);
            }
        }

        /// <summary>
        /// Gets the available items for restore services grouped by name.
        /// </summary>
        /// <value>
        /// The available.
        /// </value>
        public IEnumerable<IOrderedEnumerable<TDescriptor>> AvailableForRestoreOrderedGrouped
        {
            get
            {
                var backupDescriptors = GetBackupDescriptors().ToList();

                // Backups are grouped by their own id converted to a Variant, and each group is
                // ordered by Version.
                var ids = backupDescriptors.Select(k => IdToVariant(k.Id)).Distinct();
                var queries =
                    ids.Select(
                        id =>
                        new
                            {
                                id,
                                descriptors = backupDescriptors.Where(k => IdToVariant(k.Id).Equals(id)).OrderBy(k => GetBackedUpItemVersionCount(k.Metadata))
                            });

                return queries.Select(r => r.descriptors);
            }
        }

        /// <summary>
        /// Gets the restore item descriptors.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        protected virtual IOrderedEnumerable<TDescriptor> GetBackedUpItemDescriptorsQuery(TId id)
        {
            var backupDescriptors = GetBackupDescriptors().ToList();

            return backupDescriptors.Where(k => ItemIdQuery(k).Contains(id)).OrderBy(k => GetBackedUpItemVersionCount(k.Metadata));
        }

        /// <summary>
        /// Determines whether the provided item has been saved since the last backup.
        /// </summary>
        /// <param name="itemMetadata">The item metadata.</param>
        /// <param name="backedupItemMetadata">The backedup item metadata.</param>
        /// <returns></returns>
        protected virtual bool HasBeenSavedSinceLastBackup(IMetadata itemMetadata, IMetadata backedupItemMetadata)
        {
            // Only a backup saved strictly before the item's last save counts as out of date.
            // Equal times count as already backed up.
            var backupSavedDate =
                backedupItemMetadata.GetValue(StorageMetadata.SavedLast).AsDateTime;
            var savedDate = itemMetadata.GetValue(StorageMetadata.SavedLast).AsDateTime;

            return backupSavedDate < savedDate;
        }

        /// <summary>
        /// Gets the backup item Id.
        /// </summary>
        /// <param name="metadataValues">The item with metadata.</param>
        /// <returns></returns>
        protected virtual Variant GetBackupItemId(IItemProvider<MetadataKey, IMetadataValue> metadataValues)
        {
            // A missing BackupId returns null.
            if (!metadataValues.HasItem(StorageMetadata.BackupId)) return null;

            return ((IValue<Variant>) metadataValues.GetItem(StorageMetadata.BackupId)).Value;
        }

        /// <summary>
        /// Adds the backup metadata.
        /// </summary>
        /// <param name="metadataValues">The metadata values.</param>
        /// <param name="id">The id.</param>
        /// <param name="version">The version.</param>
        protected virtual void AddBackupMetadata(IItemProvider<MetadataKey, IMetadataValue> metadataValues, Variant id,
                                                 int version)
        {
            // Both entries are created when absent and overwritten when present, so calling this
            // again just updates the id and version.
            bool isAdded;
            ((IValue<Variant>) metadataValues.GetOrCreateItem(StorageMetadata.BackupId, out isAdded)).Value = id;
            ((IValue<Variant>) metadataValues.GetOrCreateItem(StorageMetadata.BackupVersionCount, out isAdded)).Value = (Variant) version;
        }

        /// <summary>
        /// Removes the backup metadata.
        /// </summary>
        /// <param name="metadataValues">The metadata values.</param>
        protected virtual void RemoveBackupMetadata(IItemProvider<MetadataKey, IMetadataValue> metadataValues)
        {
            // All four backup entries are removed, which leaves the metadata without any trace of
            // the backup.
            metadataValues.Delete(StorageMetadata.BackupId);
            metadataValues.Delete(StorageMetadata.BackupVersionCount);
            metadataValues.Delete(StorageMetadata.BackupSavedLast);
            metadataValues.Delete(StorageMetadata.BackupSavedCount);
        }

        /// <summary>
        /// Determines whether restoring a duplicate item.
        /// </summary>
        /// <param name="backupDescriptor">The backup descriptor.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        protected virtual bool IsRestoringDuplicate(TDescriptor backupDescriptor)
        {
            // A missing backup is reported as out of range.
            if (backupDescriptor == null)
                throw new ArgumentOutOfRangeException("No matching backup id found in backup repository.");

            // Any live item matching the backup counts as a duplicate.
            return ItemIdQuery(backupDescriptor).Count() > 0;
        }

        /// <summary>
        /// Adds the duplicate name metadata.
        /// </summary>
        /// <param name="metadataValues">The metadata values.</param>
        /// <param name="currentName">Name of the current.</param>
        protected virtual void AddDuplicateNameMetadata(IItemProvider<MetadataKey, IMetadataValue> metadataValues,
                                                        string currentName)
        {
            bool isAdded;
            // A missing Name entry is created first, so there is always a value to write the
            // suggestion into.
            var nameMetadata = metadataValues.GetOrCreateItem(StandardMetadataTypes.Name, out isAdded);
            ((IValue<Variant>) nameMetadata).Value = (Variant) GetSuggestedNameMetadata(nameMetadata, currentName);
        }

        /// <summary>
        /// Gets the suggested name metadata.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="currentName">Name of the current.</param>
        /// <returns></returns>
        private string GetSuggestedNameMetadata(IMetadataValue data, string currentName)
        {
            // The current name is counted as taken alongside every live item's name, so the
            // suggestion differs from all of them.
            var names = new List<string> { currentName };

            var descriptors = GetDescriptors();
            descriptors.ForEach(k =>
            {
                var metadata = k.Metadata.GetMetadataValue(StandardMetadataTypes.Name);
                if (metadata != null)
                    names.Add(((IValue<Variant>)metadata).Value.AsString);
            });

            // The shared suggestor's name list is replaced on every call, so each suggestion only
            // reflects the names gathered here.
            _nameSuggestor.Names = names;

            return _nameSuggestor.GetSuggestion(((IValue<Variant>) data).Value.AsString);
        }

        /// <summary>
        /// Gets a Descriptor.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        protected virtual TDescriptor GetDescriptor(TId id)
        {
            // Single throws when no descriptor matches the id, and also when more than one does.
            return GetDescriptors().Single(k => k.Id.CompareTo(id) == 0);
        }

        /// <summary>
        /// Creates the backup id.
        /// </summary>
        /// <param name="innerId">The inner id.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="version">The version of the backup item.</param>
        /// <returns></returns>
        protected TId CreateBackupId(TId innerId, string name, int version)
        {
            // Without versioned ids the version is ignored, so every backup of an item gets the
            // same id.
            return Configuration.UseVersionedId ? CreateItemBackupId(innerId, name, version) : CreateNonVersionedItemId(innerId, name);
        }

        /// <summary>
        /// Compares the version.
        /// </summary>
        /// <param name="version1">The version1.</param>
        /// <param name="version2">The version2.</param>
        /// <returns></returns>
        protected bool CompareVersion(int version1, int version2)
        {
            // Without versioned ids any two versions compare as equal.
            return Configuration.UseVersionedId ? version1 == version2 : true;
        }

        /// <summary>
        /// Handles the backup version count exceeded limit.
        /// </summary>
        protected virtual void HandleBackupVersionCountExceededLimit(TId id)
        {
            var backupMetadata = GetBackedUpItemMetadata(id);
            var count = backupMetadata.Count();

            // Versions beyond Configuration.MaxVersionCount are deleted in the order
            // GetBackedUpItemMetadata returns them, so the first entries go first. With a limit of
            // 3 and 5 entries, the first two entries are deleted and count drops from 5 to 3.
            backupMetadata.ToList().ForEach(metadata =>
                                           {
                                               if (count > Configuration.MaxVersionCount)
                                               {
                                                   var backupVersion = GetBackedUpItemVersionCount(metadata);
                                                   DeleteBackupItem(id, GetNameMetadata(metadata), backupVersion);
                                                   count--;
                                               }
                                           });

            // Renumbering starts again at StartingVersionNumber after the deletions, so the
            // remaining versions form an unbroken run. With three survivors and a start of 1, they
            // become versions 1, 2 and 3 whatever numbers they had before.
            var i = StartingVersionNumber;
            // The metadata is fetched again because the list taken before the deletions still
            // holds the deleted entries.
            backupMetadata = GetBackedUpItemMetadata(id);

            backupMetadata.ToList().ForEach(metadata =>
                                           {
                                               var backupVersion = GetBackedUpItemVersionCount(metadata);
                                               var version = i++;
                                               var name = GetNameMetadata(metadata);

                                               // The key is changed before the version metadata is
                                               // updated. Both calls use the new number, so the
                                               // stored key and the recorded version stay in step.
                                               ChangeKey(id, name, backupVersion, version);

                                               UpdateBackedUpItemVersionMetadata(id, name, version);
                                           });
        }

        /// <summary>
        /// Gets the backup version of the item.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <returns></returns>
        protected virtual int GetBackupItemVersion(IMetadata metadata)
        {
            // A missing metadata gives StartingVersionNumber. Otherwise the next version is the
            // stored count plus one. Metadata without a count reads as -1, so the next version
            // becomes 0.
            var version = metadata == null ? StartingVersionNumber : GetBackedUpItemVersionCount(metadata) + 1;
            return version;
        }

        /// <summary>
        /// Gets the version count.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <returns></returns>
        protected virtual int GetBackedUpItemVersionCount(IMetadata metadata)
        {
            // -1 marks a missing count, so it sorts below any real version.
            if (metadata == null || !metadata.HasValue(StorageMetadata.BackupVersionCount)) return -1;

            return Convert.ToInt32(metadata.GetValue(StorageMetadata.BackupVersionCount).AsInt32);
        }

        /// <summary>
        /// Gets the backed up item identifier.
        /// </summary>
        /// <returns></returns>
        protected virtual Variant GetBackedUpItemId(IMetadata metadata)
        {
            // Missing metadata or a missing BackupId gives Variant.Empty instead of throwing.
            if (metadata == null || !metadata.HasValue(StorageMetadata.BackupId)) return Variant.Empty;

            return metadata.GetValue(StorageMetadata.BackupId);
        }

        /// <summary>
        /// Changes the key.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="currentVersion">The current version.</param>
        /// <param name="newVersion">The new version.</param>
        protected abstract void ChangeKey(TId id, string name, int currentVersion, int newVersion);

        /// <summary>
        /// Updates the backed up item version metadata.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="newVersion">The new version.</param>
        protected abstract void UpdateBackedUpItemVersionMetadata(TId id, string name, int newVersion);

        /// <summary>
        /// Deletes the backup item.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="version">The version.</param>
        protected abstract void DeleteBackupItem(TId id, string name, int version);

        /// <summary>
        /// Backs up the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        protected abstract void Backup(TId id);

        /// <summary>
        /// Gets the backup descriptor.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        protected abstract TDescriptor GetBackupDescriptor(TId id);

        /// <summary>
        /// Restores the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="asCopy">if set to <c>true</c> [as copy].</param>
        protected abstract void Restore(TId id, bool asCopy);

        /// <summary>
        /// Determines whether [has exceeded backup version limit] [the specified id].
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>
        /// 	<c>true</c> if [has exceeded backup version limit] [the specified id]; otherwise, <c>false</c>.
        /// </returns>
        protected abstract bool HasExceededBackupVersionLimit(TId id);

        /// <summary>
        /// Gets the backed up item metadata.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        protected abstract IEnumerable<IMetadata> GetBackedUpItemMetadata(TId id);

        /// <summary>
        /// ID To Variant
        /// </summary>
        /// <param name="id">TId id</param>
        /// <returns>Variant</returns>
        protected abstract Variant IdToVariant(TId id);

        /// <summary>
        /// Creates the non versioned item id.
        /// </summary>
        /// <param name="innerId">The inner id.</param>
        /// <param name="name">Name of the item.</param>
        /// <returns></returns>
        protected abstract TId CreateNonVersionedItemId(TId innerId, string name);

        /// <summary>
        /// Creates the item backup id.
        /// </summary>
        /// <param name="innerId">The inner id.</param>
        /// <param name="name">The name.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        protected abstract TId CreateItemBackupId(TId innerId, string name, int version);

        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        /// <returns></returns>
        protected abstract IEnumerable<TDescriptor> GetDescriptors();

        /// <summary>
        /// Gets the backup descriptors.
        /// </summary>
        /// <returns></returns>
        protected abstract IEnumerable<TDescriptor> GetBackupDescriptors();

        /// <summary>
        /// One suggestor is shared by every call on this instance.
        /// </summary>
        private readonly INameSuggestor _nameSuggestor = new NameSuggestor();

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupServiceBase&lt;TDescriptor, TId, TValue&gt;"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        protected BackupServiceBase(Variant id)
        {
            Results = new ObservableCollection<ServiceResult<TId, object>>();
            Results.CollectionChanged += (s, e) =>
                {
                    // Reset, which Clear raises at the start of a run, is not reported. Listeners
                    // hear about each added result and not about the clearing.
                    if (e.Action != NotifyCollectionChangedAction.Reset)
                    {
                        if (ResultsAvailable != null)
                            ResultsAvailable(this, new EventArgs());
                    }
                };

            Id = id;
        }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        /// <value>
        /// The Id.
        /// </value>
        public Variant Id {get; private set;}
    }
}
