/*
 * Saves and reloads formsets and stored items through file-based repositories kept in a temporary
 * folder per test instance, which Dispose deletes. OpenFormsets and OpenItems each open a new
 * store over the same folder, so a test can check what a fresh repository reads back from the
 * files. SaveFormset writes one formset with a client name, a numeric cell and a text attachment,
 * and sets a password through the descriptor when one is given. The tests cover the password check
 * on load, listing and updating descriptors, attachments carried from one item to another, and the
 * save count and time kept in metadata.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Authentication;
using System.Text;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Structure.Generic.StoredItem;
using Sollavo.Runtime.Structure.Generic.StoredItem.Storage;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public class StoredTests : IDisposable
    {
        /// <summary>
        /// Uses the registered descriptor if parsing the name finds one, and otherwise generates a
        /// dynamic Variant descriptor of that name. The tests also read this field back by the name
        /// string.
        /// </summary>
        static readonly MetadataTypeDescriptor ClientName =
            MetadataTypeDescriptorRegistry.Parse("TestClientName") ?? MetadataTypeDescriptorRegistry.GenerateDynamicDescriptor<Variant>("TestClientName");

        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own uniquely named
        /// folder and no store is shared.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "stored-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The delete is recursive; a test that never wrote anything leaves no folder, hence
            // the check.
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The formset store the host opens: "Formset" folders with their data and attachments.
        /// </summary>
        StoredFormsetRepositoryContainer OpenFormsets()
        {
            // Goes through BackupTests.Open; tests reopen the store in a second using block to
            // read back what the first one wrote.
            return BackupTests.Open(_folder, new FileBasedContainerBuilder());
        }

        IStoredItemRepository<BasicStoredItem> OpenItems()
        {
            // The builder's predicate accepts every path, and the same builder is passed to the
            // repository factory for both of its builder arguments.
            var builder = new FileBasedContainerBuilder(path => true);
            return StoredItemRepositoryFactory<BasicStoredItem>.Create("Preparer", new ContainerContext((Variant)_folder, false), builder, builder);
        }

        FormsetId SaveFormset(StoredFormsetRepositoryContainer repository, string client, string password)
        {
            // Each call makes a new id, and the formset data is named by that id's string form.
            var id = FormsetId.New();
            var data = new FormsetDataFactory().Create(id.ToString());
            data.MetadataValues.GetItem(ClientName, true).Value = client;
            data.Cells.GetItem("Wages", true).Value = CalcValue.Create(52000.5);
            data.Attachments.GetItem("notes.txt", true).WriteData(Encoding.UTF8.GetBytes("by mail"));
            repository.Save(new PersistableFormsetData(id, data));
            // The password is set only after the first save, through the descriptor, and is stored
            // with UpdateFormsetDescriptor. With a null password the formset has none, which lets
            // Save_StampsSavedLastAndCountsTheSaves call Load with no argument.
            if (password != null)
            {
                var descriptor = repository.GetDescriptorById(id);
                descriptor.SetPassword(null, password);
                repository.UpdateFormsetDescriptor(descriptor);
            }
            return id;
        }

        [Fact]
        public void FormsetStore_SavedWithPassword_LoadsBackWithItAndRefusesAnother()
        {
            FormsetId id;
            using (var repository = OpenFormsets())
                id = SaveFormset(repository, "Avery Lane", "s3cret");

            using (var repository = OpenFormsets())
            {
                // A freshly opened repository must list exactly the one saved id.
                Assert.Equal(new[] { id }, repository.FormsetDescriptors.ToList().Select(d => d.Id));
                var stored = repository.StoredFormsets.GetItem(id);
                var data = stored.Load("s3cret");
                Assert.Equal("Avery Lane", data.MetadataValues.GetItem(ClientName).Value.AsString);
                Assert.Equal(52000.5, Variant.FromRawValue(data.Cells.GetItem("Wages").Value).AsDouble);
                Assert.Equal("by mail", Encoding.UTF8.GetString(data.Attachments.GetItem((Variant)"notes.txt").ReadData()));
                // Both a wrong password and no password at all raise InvalidCredentialException.
                Assert.Throws<InvalidCredentialException>(() => stored.Load("guess"));
                Assert.Throws<InvalidCredentialException>(() => stored.Load(null));
            }
        }

        [Fact]
        public void StoredItems_SavedListedUpdatedAndDeleted()
        {
            var repository = OpenItems();
            var item = new BasicStoredItem();
            item.MetadataValues.GetItem(ClientName, true).Value = "Jordan Doe";
            bool created;
            repository.Items.GetOrCreateItem(item.Id, out created).Save(item);

            // Read through a new repository; Single requires that the save wrote exactly one
            // descriptor.
            var descriptor = OpenItems().Descriptors.ToList().Single();
            Assert.Equal("Jordan Doe", descriptor.GetValue("TestClientName").AsString);
            descriptor.Metadata[ClientName] = "Jordan Doe-Lee";
            // The change is written through the first repository and seen by a third one opened
            // afterwards.
            repository.UpdateDescriptor(descriptor);

            var loaded = OpenItems().Items.GetItem(descriptor.Id).Load();
            Assert.Equal(item.Id, loaded.Id);
            Assert.Equal("Jordan Doe-Lee", loaded.MetadataValues.GetItem(ClientName).Value.AsString);

            // Delete returns true for an item that existed, after which a fresh repository lists
            // no descriptors.
            Assert.True(repository.Items.GetItem(descriptor.Id).Delete());
            Assert.Empty(OpenItems().Descriptors.ToList());
        }

        /// <summary>
        /// Adds an attachment collection to the basic item; the test below relies on Load filling
        /// Attachments, since it writes into it straight after loading.
        /// </summary>
        [DataContract]
        public class NotedItem : BasicStoredItem, IHasAttachments
        {
            public IItemProvider<Variant, IAttachment> Attachments { get; set; }
        }

        [Fact]
        public void StoredItem_LoadedFromOneItemAndSavedIntoAnother_TakesItsAttachments()
        {
            var builder = new FileBasedContainerBuilder(path => true);
            var items = StoredItemRepositoryFactory<NotedItem>.Create("Preparer", new ContainerContext((Variant)_folder, false), builder, builder).Items;
            bool created;
            var source = items.GetOrCreateItem(Guid.NewGuid(), out created);
            source.Save(new NotedItem());
            // The loaded item's attachments come from source; saving that item into copy must
            // carry the attachment over, and the final assert reads it back from copy.
            var item = source.Load();
            item.Attachments.GetItem("notes.txt", true).WriteData(Encoding.UTF8.GetBytes("by mail"));
            var copy = items.GetOrCreateItem(Guid.NewGuid(), out created);
            copy.Save(item);
            Assert.Equal("by mail", Encoding.UTF8.GetString(copy.Load().Attachments.Items.Single().ReadData()));
        }

        [Fact]
        public void Save_StampsSavedLastAndCountsTheSaves()
        {
            using (var repository = OpenFormsets())
            {
                var id = SaveFormset(repository, "Avery Lane", null);
                var stored = repository.StoredFormsets.GetItem(id);
                // Saving the loaded data is the second save after SaveFormset's, so SavedCount
                // reads 2 and SavedLast falls within a minute of now.
                stored.Save(stored.Load());
                var metadata = stored.GetDescriptor().Metadata;
                Assert.Equal(2, metadata.GetValue(StorageMetadata.SavedCount).AsInt32);
                Assert.True((DateTime.Now - metadata.GetValue(StorageMetadata.SavedLast).AsDateTime).TotalMinutes < 1);
            }
        }

        [Fact]
        public void LoadedFormset_SavedAgain_KeepsItsPassword_AndLoadSecureNeedsNone()
        {
            using (var repository = OpenFormsets())
            {
                var id = SaveFormset(repository, "Avery Lane", "s3cret");
                var stored = repository.StoredFormsets.GetItem(id);
                // Data loaded with the password is saved again; a later Load with no password
                // still throws, while LoadSecure reads the data without one.
                stored.Save(stored.Load("s3cret"));
                Assert.Throws<InvalidCredentialException>(() => stored.Load(null));
                Assert.Equal("Avery Lane", stored.LoadSecure().MetadataValues.GetItem(ClientName).Value.AsString);
            }
        }
    }
}
