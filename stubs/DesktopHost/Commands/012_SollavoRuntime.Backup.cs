using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Core.Storage.Zip;
using Sollavo.Core.Values;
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

namespace DesktopHost
{
    /// <summary>
    /// Backup and restore of stored formsets (ClientStoredFormsetBackupService) over the formset
    /// store FormsetStore keeps in a folder, and of stored items (ClientStoredItemBackupService)
    /// over the preparers StoredItems keeps. The desktop program builds the service through its
    /// builder: the backups go into zip containers (the builder's default), one archive a backup
    /// version in the backup folder, and each formset keeps its three newest backups.
    /// </summary>
    public static class SollavoRuntimeBackupCommands
    {
        /// <summary>
        /// FormsetBackup folder backupFolder [id...]: backs up the formsets with the ids (their
        /// Guids as FormsetStore prints them), or, with no id, those that need backing up; prints
        /// each result and then the backups kept.
        /// </summary>
        public static int FormsetBackup(string[] args)
        {
            var service = BuildService(args[0], args[1]);
            var ids = args.Length > 2
                ? args.Skip(2).Select(a => new FormsetId(Guid.Parse(a))).ToList()
                : service.NeedsBackingUp.Select(d => d.Id).ToList();
            service.Backup(ids);
            PrintResults(service.Results, Describe);
            foreach (var backup in service.AvailableForRestoreOrderedGrouped.OrderBy(g => g.First().Id.Id).SelectMany(g => g))
                Console.WriteLine("backup {0} \"{1}\" version {2}", backup.Id, ((FormsetBackupId)backup.Id).Name, ((FormsetBackupId)backup.Id).Version);
            return service.Results.All(r => (bool)r.Result) ? 0 : 1;
        }

        /// <summary>
        /// FormsetRestore folder backupFolder restore|copy|skip|cancel id[:version]...: restores the
        /// newest backup (or the version given) of each formset; where the formset is still in the
        /// store the second argument says what to do (overwrite it, restore a copy under a new
        /// id and name, skip it, cancel it). Prints each result and then the formsets stored.
        /// </summary>
        public static int FormsetRestore(string[] args)
        {
            var service = BuildService(args[0], args[1]);
            var action = Actions[args[2]];
            service.DuplicatingRestore += (sender, e) =>
            {
                Console.WriteLine("{0} \"{1}\" is in the store: {2}", e.ItemType, e.ItemName, action);
                e.Action = action;
            };
            var backups = service.AvailableForRestore.ToList();
            var ids = new List<FormsetId>();
            foreach (var arg in args.Skip(3))
            {
                var parts = arg.Split(':');
                var guid = Guid.Parse(parts[0]);
                var versions = backups.Select(d => (FormsetBackupId)d.Id).Where(i => i.Id == guid).OrderBy(i => i.Version).ToList();
                var id = parts.Length > 1 ? versions.FirstOrDefault(i => i.Version == int.Parse(parts[1])) : versions.LastOrDefault();
                // An id with no backup is handed on as it is, and the service reports it.
                ids.Add(id ?? new FormsetId(guid));
            }
            service.Restore(ids);
            PrintResults(service.Results, Describe);
            var live = SollavoRuntimeStoredCommands.OpenFormsetRepository(args[0]);
            foreach (var stored in live.StoredFormsets.Items.ToList().OrderBy(f => f.Id.Id))
            {
                var data = stored.LoadSecure();
                Console.WriteLine("stored {0} \"{1}\", saved {2} times; cells {3}", stored.Id, Name(data.AsMetadata()), data.AsMetadata().GetValue(StorageMetadata.SavedCount).AsString,
                    string.Join(", ", data.Cells.SortedItems.Select(c => c.Id + "=" + Variant.FromRawValue(c.Value).AsString)));
            }
            return service.Results.All(r => (bool)r.Result || r.Action == ServiceAction.RestoreCancel) ? 0 : 1;
        }

        /// <summary>
        /// StoredItemBackup folder backupFolder [id...]: backs up the preparers (stored items) that
        /// StoredItems keeps in the folder (ClientStoredItemBackupService; all that need it when
        /// no id is given), each backup a zip container in the backup folder, three kept an item;
        /// prints each result and then the backups kept.
        /// </summary>
        public static int StoredItemBackup(string[] args)
        {
            var service = ItemService(args[0], args[1]);
            var ids = args.Length > 2 ? args.Skip(2).Select(a => (Variant)a).ToList() : service.NeedsBackingUp.Select(d => d.Id).ToList();
            service.Backup(ids);
            PrintResults(service.Results, id => id.AsString);
            foreach (var backup in service.AvailableForRestore.OrderBy(d => d.Id.AsString))
                Console.WriteLine("backup {0} of {1}", backup.Id.AsString, BackupOf(backup));
            return service.Results.All(r => (bool)r.Result) ? 0 : 1;
        }

        /// <summary>
        /// StoredItemRestore folder backupFolder restore|copy|skip|cancel id[:version]...: restores
        /// the newest backup (or the version given) of each stored item, as FormsetRestore does;
        /// prints each result and then the items stored.
        /// </summary>
        public static int StoredItemRestore(string[] args)
        {
            var service = ItemService(args[0], args[1]);
            var action = Actions[args[2]];
            service.DuplicatingRestore += (sender, e) =>
            {
                Console.WriteLine("{0} {1} is in the store: {2}", e.ItemType, e.Data.AsString, action);
                e.Action = action;
            };
            var backups = service.AvailableForRestore.ToList();
            var ids = new List<Variant>();
            foreach (var arg in args.Skip(3))
            {
                var parts = arg.Split(':');
                var versions = backups.Where(d => d.Metadata.GetValue(StorageMetadata.BackupId).AsString == parts[0])
                    .OrderBy(d => d.Metadata.GetValue(StorageMetadata.BackupVersionCount).AsInt32).ToList();
                var backup = parts.Length > 1
                    ? versions.FirstOrDefault(d => d.Metadata.GetValue(StorageMetadata.BackupVersionCount).AsInt32 == int.Parse(parts[1]))
                    : versions.LastOrDefault();
                ids.Add(backup != null ? backup.Id : (Variant)arg);
            }
            service.Restore(ids);
            PrintResults(service.Results, id => id.AsString);
            foreach (var descriptor in service.AvailableForBackup.OrderBy(d => d.Id.AsString))
                Console.WriteLine("stored {0}, saved {1} times", descriptor.Id.AsString, descriptor.Metadata.GetValue(StorageMetadata.SavedCount).AsString);
            return service.Results.All(r => (bool)r.Result || r.Action == ServiceAction.RestoreCancel) ? 0 : 1;
        }

        private static ClientStoredItemBackupService<BasicStoredItem> ItemService(string folder, string backupFolder)
        {
            var folders = new FileBasedContainerBuilder();
            var items = StoredItemRepositoryFactory<BasicStoredItem>.Create("Preparer", new ContainerContext((Variant)folder, false), folders, folders);
            var backups = StoredItemRepositoryFactory<BasicStoredItem>.Create("Preparer", new ContainerContext((Variant)backupFolder, false), folders, new ZipBasedContainerBuilder());
            return new ClientStoredItemBackupService<BasicStoredItem>("Preparer", new BackupServiceConfiguration(3), items, backups);
        }

        private static string BackupOf(IStoredItemDescriptor backup)
        {
            return backup.Metadata.GetValue(StorageMetadata.BackupId).AsString + ", version " + backup.Metadata.GetValue(StorageMetadata.BackupVersionCount).AsString;
        }

        private static readonly Dictionary<string, ServiceAction> Actions = new Dictionary<string, ServiceAction>
        {
            { "restore", ServiceAction.Restore },
            { "copy", ServiceAction.RestoreCopy },
            { "skip", ServiceAction.RestoreSkip },
            { "cancel", ServiceAction.RestoreCancel }
        };

        private static IBackupService<IFormsetDescriptor, FormsetId> BuildService(string folder, string backupFolder)
        {
            // The program registers the standard metadata keys, so that a formset's Name reads
            // back as the Name the backups are keyed and named by.
            if (MetadataTypeDescriptorRegistry.Parse(StandardMetadataTypes.NameName) == null)
                MetadataTypeDescriptorRegistry.RegisterDescriptor(StandardMetadataTypes.Name);
            var builder = new FormsetBackupServiceBuilder(folder);
            builder.Build(backupFolder);
            return builder.BackupService;
        }

        private static void PrintResults<TId>(IEnumerable<ServiceResult<TId, object>> results, Func<TId, string> describe)
            where TId : IComparable<TId>, IEquatable<TId>
        {
            foreach (var result in results)
                Console.WriteLine("{0} {1}{2}: {3}", result.Action, describe(result.Id), string.IsNullOrEmpty(result.Name) ? "" : " \"" + result.Name + "\"",
                    result.Result.Match(message => message.ToString(), exception => "failed, " + exception.Message));
        }

        private static string Describe(FormsetId id)
        {
            var backupId = id as FormsetBackupId;
            return backupId == null ? id.ToString() : id + " version " + backupId.Version;
        }

        private static string Name(IMetadata<Variant> metadata)
        {
            return metadata.HasValue(StandardMetadataTypes.Name) ? metadata.GetValue(StandardMetadataTypes.Name).AsString : "";
        }

        /// <summary>
        /// The desktop program's builder of the formset backup service: the store is FormsetStore's
        /// folder, the configuration names the backup folder. Each backup version is a zip
        /// archive in that folder, laid out as the store's formsets are.
        /// </summary>
        private sealed class FormsetBackupServiceBuilder : BackupServiceBuilderBase<IFormsetDescriptor, FormsetId>
        {
            private readonly string _folder;

            public FormsetBackupServiceBuilder(string folder)
            {
                _folder = folder;
            }

            protected override int MaxVersionCount
            {
                get { return 3; }
            }

            protected override IBackupService<IFormsetDescriptor, FormsetId> BuildService(string configuration)
            {
                return new ClientStoredFormsetBackupService("Formset", ServiceConfiguration,
                    SollavoRuntimeStoredCommands.OpenFormsetRepository(_folder), OpenBackupRepository(configuration));
            }

            private StoredFormsetRepositoryContainer OpenBackupRepository(string backupFolder)
            {
                var reader = Builder.GetContainerMetadataReader("container.meta");
                var writer = Builder.GetContainerMetadataWriter("container.meta");
                var attachments = new ContainerDefinition(Builder.ContainerFactory, reader, writer);
                attachments.AddContentType("AttachmentData", new ContentDefinition(Builder.SameContainerContentFactory));
                var formset = new ContainerDefinition(Builder.ContainerFactory, reader, writer);
                formset.AddContentType("FormsetData", new ContentDefinition(Builder.SameContainerContentFactory));
                formset.AddContainerType("Attachments", attachments);
                var folders = new FileBasedContainerBuilder();
                var backups = new ContainerDefinition(folders.ContainerFactory, folders.GetContainerMetadataReader("container.meta"), folders.GetContainerMetadataWriter("container.meta"));
                backups.AddContainerType("Formset", formset);
                var root = new Container(null, ContainerKey.Create("Formsets", "Formsets"), new ContainerContext((Variant)backupFolder, false), backups);
                return new StoredFormsetRepositoryContainer(new FormsetDataFactory(), root, folders.GetContainerObservableSubjectHost(root), null);
            }
        }
    }
}
