/*
 * Tests the backup services against two formset stores built by Open: the live store uses
 * file-based containers and the backup store zip-based ones, both under one temporary folder that
 * Dispose removes. Save and Resave put formsets with a Name and a Wages cell into the live store.
 * Service wraps both stores in a ClientStoredFormsetBackupService, and BackupIds lists the backups
 * ordered by Version. The tests cover backup then restore, version limits and renumbering, ids
 * without a version, the choices a DuplicatingRestore handler makes, cancellation, the restore
 * filter, detecting what changed, and the same flow for generic stored items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Core.Storage.Zip;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Backup;
using Sollavo.Runtime.Backup.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Backup.Generic.StoredItem.Storage;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Structure.Generic.StoredItem;
using Sollavo.Runtime.Structure.Generic.StoredItem.Storage;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public class BackupTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
        readonly StoredFormsetRepositoryContainer _store;
        readonly StoredFormsetRepositoryContainer _backups;

        public BackupTests()
        {
            // The descriptor registry is process-wide, so the Name type is registered only when
            // Parse cannot find it yet. Each later test instance then skips registering it again.
            if (MetadataTypeDescriptorRegistry.Parse(StandardMetadataTypes.NameName) == null)
                MetadataTypeDescriptorRegistry.RegisterDescriptor(StandardMetadataTypes.Name);
            _store = Open(Path.Combine(_folder, "store"), new FileBasedContainerBuilder());
            _backups = Open(Path.Combine(_folder, "backups"), new ZipBasedContainerBuilder());
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>
        /// A formset store as the host keeps it, its formsets' containers made by the builder.
        /// </summary>
        internal static StoredFormsetRepositoryContainer Open(string folder, IContainerBuilder builder)
        {
            // The attachments and formset definitions share one reader and one writer for
            // container.meta.
            var reader = builder.GetContainerMetadataReader("container.meta");
            var writer = builder.GetContainerMetadataWriter("container.meta");
            var attachments = new ContainerDefinition(builder.ContainerFactory, reader, writer);
            attachments.AddContentType("AttachmentData", new ContentDefinition(builder.SameContainerContentFactory));
            var formset = new ContainerDefinition(builder.ContainerFactory, reader, writer);
            formset.AddContentType("FormsetData", new ContentDefinition(builder.SameContainerContentFactory));
            formset.AddContainerType("Attachments", attachments);
            // Each formset and its attachments use the given builder, but the level that holds the
            // formsets is always a folder. In the backup store that means a folder of zip
            // containers.
            var folders = new FileBasedContainerBuilder();
            var formsets = new ContainerDefinition(folders.ContainerFactory, folders.GetContainerMetadataReader("container.meta"), folders.GetContainerMetadataWriter("container.meta"));
            formsets.AddContainerType("Formset", formset);
            // The root has no parent container, and its context is the store's folder path, passed
            // as a Variant.
            var root = new Container(null, ContainerKey.Create("Formsets", "Formsets"), new ContainerContext((Variant)folder, false), formsets);
            return new StoredFormsetRepositoryContainer(new FormsetDataFactory(), root, null, null);
        }

        ClientStoredFormsetBackupService Service(int maxVersionCount = 3)
        {
            // When no count is given, three versions are kept per formset.
            return new ClientStoredFormsetBackupService("Formset", new BackupServiceConfiguration(maxVersionCount), _store, _backups);
        }

        FormsetId Save(string name, double wages, FormsetId id = null)
        {
            // A new id is made only when none is passed; passing an existing id overwrites that
            // formset.
            id = id ?? FormsetId.New();
            var data = new FormsetDataFactory().Create(id.ToString());
            data.MetadataValues.GetItem(StandardMetadataTypes.Name, true).Value = name;
            data.Cells.GetItem("Wages", true).Value = CalcValue.Create(wages);
            _store.Save(new PersistableFormsetData(id, data));
            return id;
        }

        void Resave(FormsetId id, double wages)
        {
            // Resave goes through the stored formset's own Save, not _store.Save. NeedsBackingUp
            // must notice a save made this way.
            var stored = _store.StoredFormsets.GetItem(id);
            var data = stored.LoadSecure();
            data.Cells.GetItem("Wages").Value = CalcValue.Create(wages);
            stored.Save(data);
        }

        static string Wages(IStoredFormset formset)
        {
            // The Wages cell is read back as text: a value of 100 compares as "100".
            return Variant.FromRawValue(formset.LoadSecure().Cells.GetItem("Wages").Value).AsString;
        }

        List<FormsetBackupId> BackupIds()
        {
            // Each backup's id is cast to FormsetBackupId and ordered by Version, so the first
            // item is the oldest version kept.
            return _backups.FormsetDescriptors.ToList().Select(d => (FormsetBackupId)d.Id).OrderBy(i => i.Version).ToList();
        }

        [Fact]
        public void FormsetBackup_ThenRestore_BringsTheBackedUpFormsetBack()
        {
            var id = Save("Lane", 100);
            // The attachment is written before the backup so the next assertions can see it
            // carried into the backup store.
            _store.StoredFormsets.GetItem(id).Attachments.GetItem("notes.txt", true).WriteData(new byte[] { 1 });
            var service = Service();
            service.Backup(new[] { id });
            Assert.Equal(ServiceAction.Backup, service.Results.Single().Action);

            var backupId = BackupIds().Single();
            // The backup id keeps the formset's own id and its Name, and starts at version 1.
            Assert.Equal(new object[] { id.Id, "Lane", 1 }, new object[] { backupId.Id, backupId.Name, backupId.Version });
            Assert.Equal("notes.txt", _backups.StoredFormsets.GetItem(backupId).Attachments.Items.Single().Id.AsString);
            // The live formset is overwritten with 250, so the restore visibly brings back 100.
            Save("Lane", 250, id);

            // The handler chooses to overwrite, since a live formset with the same id exists.
            service.DuplicatingRestore += (s, e) => e.Action = ServiceAction.Restore;
            service.Restore(new FormsetId[] { backupId });

            Assert.Equal(ServiceAction.Restore, service.Results.Single().Action);
            Assert.True((bool)service.Results.Single().Result);
            var restored = _store.StoredFormsets.Items.Single();
            Assert.Equal(id, restored.Id);
            Assert.Equal("100", Wages(restored));
            // The restored formset carries no BackupId metadata into the live store.
            Assert.False(restored.GetDescriptor().Metadata.HasValue(StorageMetadata.BackupId));
        }

        [Fact]
        public void Backup_BeyondMaxVersionCount_DropsTheOldestAndRenumbers()
        {
            var id = Save("Lane", 1);
            var service = Service(2);
            // With a maximum of 2, three backups give versions 1, 2 and 3. The oldest is then
            // dropped and the rest renumbered 1 and 2, holding wages 2 and 3.
            for (int wages = 1; wages <= 3; wages++)
            {
                Save("Lane", wages, id);
                service.Backup(new[] { id });
            }

            var backups = BackupIds();
            Assert.Equal(new[] { 1, 2 }, backups.Select(b => b.Version));
            // The grouped list holds one group, this formset's backups, in the same version order.
            Assert.Equal(backups, service.AvailableForRestoreOrderedGrouped.Single().Select(d => (FormsetBackupId)d.Id));
            Assert.Equal(new[] { "2", "3" }, backups.Select(b => Wages(_backups.StoredFormsets.GetItem(b))));
            // The BackupVersionCount metadata follows the renumbering: 1 and 2, not 2 and 3.
            Assert.Equal(new[] { 1, 2 }, _backups.FormsetDescriptors.ToList().OrderBy(d => ((FormsetBackupId)d.Id).Version)
                .Select(d => d.Metadata.GetValue(StorageMetadata.BackupVersionCount).AsInt32));
        }

        [Fact]
        public void Backup_WithoutVersionedIds_KeepsOneBackupUnderAnIdWithoutVersion()
        {
            var id = Save("Lane", 1);
            var configuration = new BackupServiceConfiguration(1) { UseVersionedId = false };
            // Without versioned ids only one version can be kept, so raising the maximum to 2
            // throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => configuration.MaxVersionCount = 2);
            var service = new ClientStoredFormsetBackupService("Formset", configuration, _store, _backups);

            service.Backup(new[] { id });
            Save("Lane", 2, id);
            service.Backup(new[] { id });

            var backup = BackupIds().Single();
            // Version -1 marks an id without a version. The second backup replaced the first, so
            // the wages read "2".
            Assert.Equal(-1, backup.Version);
            Assert.Equal("2", Wages(_backups.StoredFormsets.GetItem(backup)));
        }

        [Fact]
        public void Backup_WithMaxVersionCountZero_KeepsNothing()
        {
            var id = Save("Lane", 1);
            Service(0).Backup(new[] { id });
            // A maximum of zero leaves the backup store empty after a backup.
            Assert.Empty(BackupIds());
        }

        [Fact]
        public void RestoreCopy_GetsANewIdAndANameNoFormsetHas()
        {
            var id = Save("Lane", 100);
            // "Lane (2)" is already taken, so the copy restored from the "Lane" backup must be
            // named "Lane (3)", making three formsets.
            Save("Lane (2)", 5);
            var service = Service();
            service.Backup(new[] { id });
            service.DuplicatingRestore += (s, e) =>
            {
                // The event arguments carry the item type given to the service and the backup's
                // name.
                Assert.Equal(new[] { "Formset", "Lane" }, new[] { e.ItemType, e.ItemName });
                e.Action = ServiceAction.RestoreCopy;
            };

            service.Restore(BackupIds().ToArray());

            Assert.Equal(ServiceAction.RestoreCopy, service.Results.Single().Action);
            var copy = _store.FormsetDescriptors.ToList().Single(d => d.Metadata.GetValue(StandardMetadataTypes.Name).AsString == "Lane (3)");
            Assert.NotEqual(id, copy.Id);
            Assert.Equal("100", Wages(_store.StoredFormsets.GetItem(copy.Id)));
            Assert.Equal(3, _store.FormsetDescriptors.Count());
        }

        [Fact]
        public void Restore_OverALiveFormset_TakesTheHandlersOrTheDefaultAction()
        {
            var id = Save("Lane", 100);
            var service = Service();
            service.Backup(new[] { id });
            var backupId = BackupIds().Single();

            // No handler: the configured default, cancel.
            service.Restore(new FormsetId[] { backupId });
            Assert.Equal(ServiceAction.RestoreCancel, service.Results.Single().Action);
            // The cancelled restore's Result is false.
            Assert.False((bool)service.Results.Single().Result);

            // A skip is reported under RestoreCancel, as a success.
            service.DuplicatingRestore += (s, e) => e.Action = ServiceAction.RestoreSkip;
            service.Restore(new FormsetId[] { backupId });
            Assert.Equal(ServiceAction.RestoreCancel, service.Results.Single().Action);
            Assert.True((bool)service.Results.Single().Result);

            // With no live formset left, nobody is asked.
            _store.StoredFormsets.Delete(id);
            service.Restore(new FormsetId[] { backupId });
            Assert.Equal(ServiceAction.Restore, service.Results.Single().Action);
            Assert.Equal("100", Wages(_store.StoredFormsets.GetItem(id)));
        }

        [Fact]
        public void Restore_OfAnIdThatIsNoBackup_IsIncomplete()
        {
            var id = Save("Lane", 100);
            var service = Service();
            // A plain FormsetId is given where a backup id is expected and fails with
            // ArgumentOutOfRangeException. A backup id for version 7, which was never made, fails
            // with InvalidOperationException. Results follow the order of the input.
            service.Restore(new[] { id, new FormsetBackupId(id, "Lane", 7) });

            Assert.Equal(new[] { ServiceAction.Incomplete, ServiceAction.Incomplete }, service.Results.Select(r => r.Action).ToArray());
            Assert.IsType<ArgumentOutOfRangeException>(service.Results[0].Result.Exception);
            Assert.IsType<InvalidOperationException>(service.Results[1].Result.Exception);
        }

        [Fact]
        public void Backup_WhenCancelled_ListsEveryIdLeftAsCancelled()
        {
            var ids = new[] { Save("Lane", 1), Save("Okafor", 2) };
            var service = Service();
            // After the first formset's result comes in, Cancel is set. The second is then listed
            // as BackupCancel, and only one backup exists.
            service.ResultsAvailable += (s, e) => service.Cancel = true;
            service.Backup(ids);

            Assert.Equal(new[] { ServiceAction.Backup, ServiceAction.BackupCancel }, service.Results.Select(r => r.Action).ToArray());
            Assert.Single(BackupIds());
        }

        [Fact]
        public void AvailableForRestore_IsWhatTheRestoreFilterLets_Through()
        {
            var service = Service();
            service.Backup(new[] { Save("Lane", 1), Save("Okafor", 2) });
            Assert.Equal(2, service.AvailableForRestore.Count());

            // A filter set after the backups still applies to AvailableForRestore the next time it
            // is read.
            service.RestoreFilter = new NameFilter("Okafor");
            Assert.Equal("Okafor", ((FormsetBackupId)service.AvailableForRestore.Single().Id).Name);
        }

        [Fact]
        public void NeedsBackingUp_IsWhatHasNoBackupOrWasSavedSince()
        {
            var lane = Save("Lane", 1);
            var okafor = Save("Okafor", 2);
            var service = Service();
            service.Backup(new[] { lane, okafor });
            // Right after both are backed up, nothing needs backing up.
            Assert.Empty(service.NeedsBackingUp);

            Resave(okafor, 3);
            var newcomer = Save("Nguyen", 4);
            // The resaved formset and the new one are listed, and untouched Lane is not. Both
            // sides are sorted by Id because the service's order is not checked.
            Assert.Equal(new[] { okafor, newcomer }.OrderBy(i => i.Id), service.NeedsBackingUp.Select(d => d.Id).OrderBy(i => i.Id));
        }

        [Fact]
        public void StoredItemBackup_ThenRestore_BringsTheBackedUpItemBack()
        {
            var folders = new FileBasedContainerBuilder();
            // The item store uses folders at both levels. The backup store below uses zip for the
            // items themselves.
            var items = StoredItemRepositoryFactory<BasicStoredItem>.Create("Preparer", new ContainerContext((Variant)Path.Combine(_folder, "items"), false), folders, folders);
            var backups = StoredItemRepositoryFactory<BasicStoredItem>.Create("Preparer", new ContainerContext((Variant)Path.Combine(_folder, "itembackups"), false), folders, new ZipBasedContainerBuilder());
            var service = new ClientStoredItemBackupService<BasicStoredItem>("Preparer", new BackupServiceConfiguration(2), items, backups);
            var item = new BasicStoredItem();
            // Items are found by their key as the store reads it back, text; a restore writes the
            // key back from the Guid, which reads as these 32 digits.
            Variant id = item.Id.ToString("N");
            bool created;
            for (int i = 1; i <= 3; i++)
            {
                item.MetadataValues.GetItem(StandardMetadataTypes.Name, true).Value = "Doe " + i;
                // The same item is saved under the same text key three times with a changing name,
                // and each save is backed up.
                items.Items.GetOrCreateItem(id, out created).Save(item);
                service.Backup(new[] { id });
            }

            // Two versions kept, renumbered: the second and third saves.
            var kept = backups.Descriptors.ToList().OrderBy(d => d.Metadata.GetValue(StorageMetadata.BackupVersionCount).AsInt32).ToList();
            // With a maximum of 2, the first save's backup was dropped; the second and third saves
            // are renumbered 1 and 2.
            Assert.Equal(new[] { "1 Doe 2", "2 Doe 3" }, kept.Select(d => d.Metadata.GetValue(StorageMetadata.BackupVersionCount).AsString + " " + d.Metadata.GetValue(StandardMetadataTypes.Name).AsString));

            service.DuplicatingRestore += (s, e) => e.Action = ServiceAction.Restore;
            service.Restore(new[] { kept[0].Id });

            Assert.Equal(ServiceAction.Restore, service.Results.Single().Action);
            var restored = items.Descriptors.ToList().Single();
            // The restored item's id equals the text key, so the restore wrote back the same key
            // it was backed up under.
            Assert.Equal(id, restored.Id);
            Assert.Equal("Doe 2", restored.Metadata.GetValue(StandardMetadataTypes.Name).AsString);
        }

        /// <summary>
        /// Lets through only the backups whose Name equals the given name exactly.
        /// </summary>
        sealed class NameFilter : IRestoreFilter<IFormsetDescriptor, FormsetId>
        {
            readonly string _name;

            public NameFilter(string name)
            {
                _name = name;
            }

            public IEnumerable<IFormsetDescriptor> Filter(IEnumerable<IFormsetDescriptor> backupDescriptors)
            {
                return backupDescriptors.Where(d => ((FormsetBackupId)d.Id).Name == _name);
            }
        }
    }
}
