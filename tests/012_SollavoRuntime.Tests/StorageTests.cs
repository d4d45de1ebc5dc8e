/*
 * Exercises the container tree that items are stored in. Build defines a root from the outer
 * builder that holds "Item" containers from the inner builder, each with "Data" contents, nested
 * "Attachments" containers and a metadata file. A file-based outer builder with a zip-based inner
 * builder stores each item as one archive in the folder. Most tests write through one tree and
 * check the results, either through a second tree over the same folder or directly on disk. They
 * cover missing entries, key types, escaped names, key changes, change notifications, read-only
 * contexts and a refusing write hook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Core.Storage.Zip;
using Sollavo.Core.Values;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    /// <summary>
    /// The container rules the masters, stored items, stored formsets and backups rest on: the
    /// tree kept in folders and zip archives, metadata files, typed children, and the changes.
    /// </summary>
    public class StorageTests : IDisposable
    {
        /// <summary>
        /// PersistValue is set so the value is written to the metadata file, which lets the reread
        /// at the check for "2010" find it.
        /// </summary>
        static readonly MetadataTypeDescriptor Year = new MetadataTypeDescriptor { Name = "StorageTests.Year", IntrinsicType = typeof(string), PersistValue = true };

        /// <summary>
        /// Each test instance gets its own folder, and Dispose removes it recursively.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "StorageTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The layout the masters and stored items use: a root holding "Item" containers, each
        /// holding "Data" contents, "Attachments" containers and a metadata file.
        /// </summary>
        static Container Build(IContainerContext context, IContainerBuilder outer, IContainerBuilder inner)
        {
            // Attachments keep their metadata in "container.meta", while items use "master.meta",
            // which the archive listing later finds.
            var attachment = new ContainerDefinition(inner.ContainerFactory, inner.GetContainerMetadataReader("container.meta"), inner.GetContainerMetadataWriter("container.meta"));
            // Contents use the same-container factory, so they live inside their container. In an
            // archive they appear as "type.id" entries such as "Data.Default".
            attachment.AddContentType("AttachmentData", new ContentDefinition(inner.SameContainerContentFactory));
            var item = new ContainerDefinition(inner.ContainerFactory, inner.GetContainerMetadataReader("master.meta"), inner.GetContainerMetadataWriter("master.meta"));
            item.AddContentType("Data", new ContentDefinition(inner.SameContainerContentFactory));
            item.AddContainerType("Attachments", attachment);
            // Only the root uses the outer builder. With a file-based outer builder and a zip
            // inner builder, the folder holds one archive per item and no subfolders.
            var root = new ContainerDefinition(outer.ContainerFactory, outer.GetContainerMetadataReader("container.meta"), outer.GetContainerMetadataWriter("container.meta"));
            root.AddContainerType("Item", item);
            return new Container(null, ContainerKey.Create("Items", "Items"), context, root);
        }

        static Container Build(string folder, IContainerBuilder outer, IContainerBuilder inner)
        {
            // The false flag makes the context writable; the read-only test passes true.
            return Build(new ContainerContext(folder, false), outer, inner);
        }

        static byte[] Bytes(string text) { return System.Text.Encoding.UTF8.GetBytes(text); }

        static string Text(byte[] data) { return System.Text.Encoding.UTF8.GetString(data); }

        /// <summary>
        /// Writes an item with data, metadata and an attachment, and reads all back through a
        /// second tree over the same place.
        /// </summary>
        [Fact]
        public void ZipTreeKeepsEachInnerContainerAsAnArchiveInTheOuterFolder()
        {
            var id = Guid.NewGuid();
            var saved = new DateTime(2026, 4, 15, 10, 30, 0);
            bool created;
            var item = Build(_folder, new FileBasedContainerBuilder(), new ZipBasedContainerBuilder(".sfsfmz")).ChildrenOfType("Item").GetOrCreateItem(ContainerKey.Create("Item", "Tax.2010.0.3"), out created);
            Assert.True(created);
            item.Items.GetOrCreateItem(ContainerKey.Create("Data", "Default"), out created).WriteData(Bytes("calcs"));
            var metadata = new MetadataItemProviderAdapter(new DictionaryMetadata<Variant>());
            metadata.GetOrCreateItem(Year, out created).Value = "2010";
            // A Guid, an int and a DateTime are stored next to the string so the round trip checks
            // that each value keeps its type.
            metadata.GetOrCreateItem(StorageMetadata.BackupId, out created).Value = id;
            metadata.GetOrCreateItem(StorageMetadata.BackupVersionCount, out created).Value = 3;
            metadata.GetOrCreateItem(StorageMetadata.SavedLast, out created).Value = saved;
            item.SaveMetadata(metadata);
            // The attachment is a container inside the item. In the archive its content becomes
            // the nested path "scan 1.sfsfmz/AttachmentData.AttachmentData".
            item.ChildrenOfType("Attachments").GetOrCreateItem(ContainerKey.Create("Attachments", "scan 1"), out created)
                .Items.GetOrCreateItem(ContainerKey.Create("AttachmentData", "AttachmentData"), out created).WriteData(Bytes("pdf"));

            // A second tree over the same folder forces everything to be read back from disk, not
            // from the first tree's objects.
            var reread = Build(_folder, new FileBasedContainerBuilder(), new ZipBasedContainerBuilder(".sfsfmz")).ChildrenOfType("Item");
            var loaded = reread.Items.Single();
            Assert.Equal(ContainerKey.Create("Item", "Tax.2010.0.3"), loaded.Id);
            Assert.Equal("calcs", Text(loaded.Items.GetItem(ContainerKey.Create("Data", "Default")).ReadData()));
            var values = loaded.LoadMetadata();
            Assert.Equal("2010", values.GetItem(Year).Value.AsString);
            Assert.Equal(id, values.GetItem(StorageMetadata.BackupId).Value.AsGuid);
            Assert.Equal(3, values.GetItem(StorageMetadata.BackupVersionCount).Value.AsInt32);
            Assert.Equal(saved, values.GetItem(StorageMetadata.SavedLast).Value.AsDateTime);
            var attachment = loaded.ChildrenOfType("Attachments").GetItem(ContainerKey.Create("Attachments", "scan 1"));
            Assert.Equal("pdf", Text(attachment.Items.Items.Single().ReadData()));
            Assert.Equal(loaded.Id, attachment.Parent.Id);

            string archive = Path.Combine(_folder, "Tax.2010.0.3.sfsfmz");
            // The folder holds nothing but the item's archive.
            Assert.Equal(new[] { "Tax.2010.0.3.sfsfmz" }, Directory.GetFileSystemEntries(_folder).Select(Path.GetFileName));
            using (var zip = ZipFile.OpenRead(archive))
            {
                var names = zip.Entries.Select(e => e.FullName).ToList();
                Assert.Contains("Data.Default", names);
                Assert.Contains("master.meta", names);
                Assert.Contains("scan 1.sfsfmz/AttachmentData.AttachmentData", names);
            }
        }

        [Fact]
        public void MissingThingsReadAsAbsentOrEmptyAndCreateOnlyWhenAsked()
        {
            var root = Build(_folder, new FileBasedContainerBuilder(), new FileBasedContainerBuilder());
            var items = root.ChildrenOfType("Item");
            Assert.Equal(0, items.Count);
            Assert.Null(items.GetItem(ContainerKey.Create("Item", "none")));
            Assert.False(items.Delete(ContainerKey.Create("Item", "none")));
            Assert.Equal(0, root.LoadMetadata().Count);
            // Lookups, a delete of a missing key and a metadata load on the empty root all leave
            // the disk untouched, so the folder is not created.
            Assert.False(Directory.Exists(_folder));

            bool created;
            var item = items.GetOrCreateItem(ContainerKey.Create("Item", "a"), out created);
            Assert.Null(item.Items.GetItem(ContainerKey.Create("Data", "Default")));
            // A content created without writing reads back as an empty array, and a second
            // GetOrCreateItem for the same key returns it with created false.
            var content = item.Items.GetOrCreateItem(ContainerKey.Create("Data", "Default"), out created);
            Assert.True(created);
            Assert.Empty(content.ReadData());
            item.Items.GetOrCreateItem(ContainerKey.Create("Data", "Default"), out created);
            Assert.False(created);
            // A key type that the definition does not declare is rejected with ArgumentException,
            // both for contents and for child containers.
            Assert.Throws<ArgumentException>(() => item.Items.GetOrCreateItem(ContainerKey.Create("Undefined", "x"), out created));
            Assert.Throws<ArgumentException>(() => root.Children.GetOrCreateItem(ContainerKey.Create("Undefined", "x"), out created));
        }

        [Fact]
        public void ChildrenOfOneTypeAreFoundByIdWhateverTheKeysType()
        {
            var root = Build(_folder, new FileBasedContainerBuilder(), new FileBasedContainerBuilder());
            bool created;
            // The child is created under key type "Descriptor" but is stored as "Item".
            // ChildrenOfType finds it by id whatever type the key carries, while root.Children
            // matches the type exactly. An undeclared type such as "Other" yields no items.
            root.ChildrenOfType("Item").GetOrCreateItem(ContainerKey.Create("Descriptor", "a"), out created);

            Assert.Equal(ContainerKey.Create("Item", "a"), root.ChildrenOfType("Item").GetItem(ContainerKey.Create("Master", "a")).Id);
            Assert.NotNull(root.Children.GetItem(ContainerKey.Create("Item", "a")));
            Assert.Null(root.Children.GetItem(ContainerKey.Create("Descriptor", "a")));
            Assert.Empty(root.ChildrenOfType("Other").Items);
        }

        [Fact]
        public void IdsAFileNameCannotHoldAreEscapedAndReadBack()
        {
            var root = Build(_folder, new FileBasedContainerBuilder(), new ZipBasedContainerBuilder(".sfsfmz"));
            bool created;
            root.ChildrenOfType("Item").GetOrCreateItem(ContainerKey.Create("Item", "Smith/Jones: 100%"), out created);

            // The characters '/', ':' and '%' become %XX escapes, and escaping '%' itself as %25
            // keeps the read-back unambiguous. The space is kept as it is.
            Assert.Equal("Smith%2FJones%3A 100%25.sfsfmz", Path.GetFileName(Directory.GetFiles(_folder).Single()));
            Assert.Equal("Smith/Jones: 100%", root.ChildrenOfType("Item").Items.Single().Id.ItemId.AsString);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ChangeKeyMovesAChildAndRefusesATakenKey(bool zip)
        {
            // The test runs once with folder-based items and once with zip-based items.
            var root = Build(_folder, new FileBasedContainerBuilder(), zip ? new ZipBasedContainerBuilder(".sfsfmz") : new FileBasedContainerBuilder());
            var items = root.ChildrenOfType("Item");
            bool created;
            items.GetOrCreateItem(ContainerKey.Create("Item", "v1"), out created).Items
                .GetOrCreateItem(ContainerKey.Create("Data", "Default"), out created).WriteData(Bytes("one"));
            items.GetOrCreateItem(ContainerKey.Create("Item", "v3"), out created);

            // ChangeKey refuses a target key that is already taken and a source key that is
            // missing. Renaming v1 to v2 carries its data along.
            Assert.False(items.ChangeKey(ContainerKey.Create("Item", "v1"), ContainerKey.Create("Item", "v3")));
            Assert.False(items.ChangeKey(ContainerKey.Create("Item", "none"), ContainerKey.Create("Item", "v4")));
            Assert.True(items.ChangeKey(ContainerKey.Create("Item", "v1"), ContainerKey.Create("Item", "v2")));

            Assert.Equal(new[] { "v2", "v3" }, items.Items.Select(i => i.Id.ItemId.AsString));
            Assert.Equal("one", Text(items.GetItem(ContainerKey.Create("Item", "v2")).Items.Items.Single().ReadData()));
            // Delete returns true only when the key existed.
            Assert.True(items.Delete(ContainerKey.Create("Item", "v2")));
            Assert.Equal(new[] { "v3" }, items.Items.Select(i => i.Id.ItemId.AsString));
        }

        [Fact]
        public void ChangesThroughTheContainerAreReportedUntilTheHostIsDisposed()
        {
            var builder = new FileBasedContainerBuilder();
            var root = Build(_folder, builder, builder);
            var host = builder.GetContainerObservableSubjectHost(root);
            var added = new List<string>();
            var deleted = new List<string>();
            bool completed = false;
            host.ItemsAdded.Subscribe(k => added.Add(k.ToString()), () => completed = true);
            host.ItemsDeleted.Subscribe(k => deleted.Add(k.ToString()));

            bool created;
            // The second GetOrCreateItem for "a" reports nothing. The key change reports a
            // deletion of "a" and an addition of "b", and the Delete reports "b" as deleted. After
            // the host is disposed, ItemsAdded completes and "c" goes unreported.
            root.ChildrenOfType("Item").GetOrCreateItem(ContainerKey.Create("Item", "a"), out created);
            root.ChildrenOfType("Item").GetOrCreateItem(ContainerKey.Create("Item", "a"), out created);
            root.ChildrenOfType("Item").ChangeKey(ContainerKey.Create("Item", "a"), ContainerKey.Create("Item", "b"));
            root.Children.Delete(ContainerKey.Create("Item", "b"));
            host.Dispose();
            root.ChildrenOfType("Item").GetOrCreateItem(ContainerKey.Create("Item", "c"), out created);

            Assert.Equal(new[] { "Item/a", "Item/b" }, added);
            Assert.Equal(new[] { "Item/a", "Item/b" }, deleted);
            Assert.True(completed);
        }

        [Fact]
        public void ReadOnlyContextAndARefusingWriteHookStopEveryWrite()
        {
            var writable = Build(_folder, new FileBasedContainerBuilder(), new FileBasedContainerBuilder());
            bool created;
            writable.ChildrenOfType("Item").GetOrCreateItem(ContainerKey.Create("Item", "a"), out created);

            // The true flag opens the same folder read-only. Reads still work, but creating,
            // saving metadata and deleting throw InvalidOperationException.
            var readOnly = Build(new ContainerContext(_folder, true), new FileBasedContainerBuilder(), new FileBasedContainerBuilder());
            var item = readOnly.ChildrenOfType("Item").GetItem(ContainerKey.Create("Item", "a"));
            Assert.NotNull(item);
            Assert.Throws<InvalidOperationException>(() => item.Items.GetOrCreateItem(ContainerKey.Create("Data", "Default"), out created));
            Assert.Throws<InvalidOperationException>(() => item.SaveMetadata(item.LoadMetadata()));
            Assert.Throws<InvalidOperationException>(() => readOnly.Children.Delete(ContainerKey.Create("Item", "a")));

            var asked = new List<string>();
            // The hook receives the archive path before a write, and returning false refuses it.
            // Creating "b" then throws IOException, the hook is asked once, and no archive file is
            // left behind.
            var refusing = new ZipBasedContainerBuilder(".sfsfmz", path => { asked.Add(Path.GetFileName(path)); return false; });
            var guarded = Build(_folder, new FileBasedContainerBuilder(), refusing);
            Assert.Throws<IOException>(() => guarded.ChildrenOfType("Item").GetOrCreateItem(ContainerKey.Create("Item", "b"), out created));
            Assert.Equal(new[] { "b.sfsfmz" }, asked);
            Assert.False(File.Exists(Path.Combine(_folder, "b.sfsfmz")));
        }
    }
}
