using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
using Sollavo.Runtime.Values.Proxy;

namespace DesktopHost
{
    /// <summary>
    /// Stored formsets and stored items of the forms runtime, kept in folders as the desktop
    /// program keeps them: one container (folder) a formset or item, its metadata in
    /// container.meta.
    /// </summary>
    public static class SollavoRuntimeStoredCommands
    {
        /// <summary>
        /// The formset store in a folder: a "Formset" container for each formset, holding its
        /// "FormsetData" and an "Attachments" container of "AttachmentData" contents (the layout
        /// StoredFormsetContainerAdapter and AttachmentAdapter read and write).
        /// </summary>
        public static StoredFormsetRepositoryContainer OpenFormsetRepository(string folder)
        {
            var builder = new FileBasedContainerBuilder(path => true);
            var reader = builder.GetContainerMetadataReader("container.meta");
            var writer = builder.GetContainerMetadataWriter("container.meta");
            var attachments = new ContainerDefinition(builder.ContainerFactory, reader, writer);
            attachments.AddContentType("AttachmentData", new ContentDefinition(builder.SameContainerContentFactory));
            var formset = new ContainerDefinition(builder.ContainerFactory, reader, writer);
            formset.AddContentType("FormsetData", new ContentDefinition(builder.SameContainerContentFactory));
            formset.AddContainerType("Attachments", attachments);
            var formsets = new ContainerDefinition(builder.ContainerFactory, reader, writer);
            formsets.AddContainerType("Formset", formset);
            var root = new Container(null, ContainerKey.Create("Formsets", "Formsets"), new ContainerContext((Variant)folder, false), formsets);
            return new StoredFormsetRepositoryContainer(new FormsetDataFactory(), root, builder.GetContainerObservableSubjectHost(root), null);
        }

        /// <summary>
        /// FormsetStore formsets.txt folder password: saves each formset of the file into the
        /// store in the folder and gives it the password, lists the stored formsets, loads each
        /// back with the password and prints it; a wrong password is refused.
        /// </summary>
        public static int FormsetStore(string[] args)
        {
            var factory = new FormsetDataFactory();
            using (var repository = OpenFormsetRepository(args[1]))
            {
                repository.ItemsAdded.Subscribe(id => Console.WriteLine("added {0}", id));
                foreach (var block in Blocks(File.ReadAllLines(args[0]), "formset"))
                {
                    var id = FormsetId.New();
                    var data = factory.Create(id.ToString());
                    FillFormset(data, block);
                    repository.Save(new PersistableFormsetData(id, data));
                    var descriptor = repository.GetDescriptorById(id);
                    descriptor.SetPassword(null, args[2]);
                    repository.UpdateFormsetDescriptor(descriptor);
                }
                foreach (var descriptor in repository.FormsetDescriptors.ToList().OrderBy(d => Text(d.Metadata, "ClientName")))
                    Console.WriteLine("stored {0}: {1}, saved {2} times", descriptor.Id, Text(descriptor.Metadata, "ClientName"), Text(descriptor.Metadata, "SavedCount"));
                int refused = 0;
                foreach (var stored in repository.StoredFormsets.Items.ToList())
                {
                    var data = stored.Load(args[2]);
                    Console.WriteLine("loaded {0}: {1}; cells {2}; attachments {3}", stored.Id, Text(data.AsMetadata(), "ClientName"),
                        string.Join(", ", data.Cells.SortedItems.Select(c => c.Id + "=" + Variant.FromRawValue(c.Value).AsString)),
                        string.Join(", ", data.Attachments.Items.Select(a => a.Id.AsString + " (" + Encoding.UTF8.GetString(a.ReadData()) + ")")));
                    try
                    {
                        stored.Load(args[2] + "?");
                        Console.WriteLine("wrong password accepted for {0}", stored.Id);
                    }
                    catch (InvalidCredentialException)
                    {
                        refused++;
                    }
                }
                Console.WriteLine("wrong password refused for {0} of {1}", refused, repository.StoredFormsets.Count);
                return refused == repository.StoredFormsets.Count ? 0 : 1;
            }
        }

        /// <summary>
        /// StoredItems preparers.txt folder: saves each preparer of the file as a stored item
        /// (StoredItemRepositoryFactory), lists the descriptors, changes one descriptor's value and
        /// loads that item (which takes the change in), then deletes the other items.
        /// </summary>
        public static int StoredItems(string[] args)
        {
            // The program registers its metadata keys, so that values read back by name are these.
            MetadataTypeDescriptorRegistry.RegisterDescriptors(typeof(PreparerMetadata).GetFields()
                .Select(f => f.GetValue(null)).OfType<MetadataTypeDescriptor>().ToList());
            var builder = new FileBasedContainerBuilder(path => true);
            var repository = StoredItemRepositoryFactory<BasicStoredItem>.Create("Preparer", new ContainerContext((Variant)args[1], false), builder, builder);
            repository.ItemsAdded.Subscribe(id => Console.WriteLine("added {0}", id.AsString));
            repository.ItemsDeleted.Subscribe(id => Console.WriteLine("deleted {0}", id.AsString));
            foreach (var block in Blocks(File.ReadAllLines(args[0]), "item"))
            {
                var item = new BasicStoredItem();
                foreach (var pair in block.Select(l => l.Split(new[] { '=' }, 2)))
                    item.MetadataValues.GetItem(MetadataTypeDescriptorRegistry.Parse(pair[0]), true).Value = Value(pair[1]);
                bool created;
                repository.Items.GetOrCreateItem(item.Id.ToString(), out created).Save(item);
            }
            var descriptors = repository.Descriptors.ToList().OrderBy(d => d.GetValue(PreparerMetadata.PreparerLastNameName).AsString).ToList();
            foreach (var descriptor in descriptors)
                Console.WriteLine("stored {0}: {1} {2}, ERO {3}, DCN {4}", descriptor.Id.AsString, descriptor.GetValue(PreparerMetadata.PreparerFirstNameName).AsString,
                    descriptor.GetValue(PreparerMetadata.PreparerLastNameName).AsString, descriptor.GetValue(PreparerMetadata.PreparerIsEROName).AsString,
                    descriptor.GetValue(PreparerMetadata.PreparerDCNCounterName).AsString);
            Console.WriteLine("EROs: {0}", string.Join(", ", repository.Descriptors.Where(d => d.Equals(PreparerMetadata.PreparerIsEROName, true))
                .Select(d => d.GetValue(PreparerMetadata.PreparerLastNameName).AsString)));

            var first = repository.GetDescriptorById(descriptors[0].Id);
            first.Metadata[PreparerMetadata.PreparerDCNCounter] = first.Metadata[PreparerMetadata.PreparerDCNCounter].AsInt32 + 1;
            repository.UpdateDescriptor(first);
            var loaded = repository.Items.GetItem(first.Id).Load();
            Console.WriteLine("loaded {0}: {1}", loaded.Id, string.Join(", ", loaded.MetadataValues.SortedItems.Select(v => v.Id.Name + "=" + v.Value.AsString)));
            foreach (var descriptor in descriptors.Skip(1))
                repository.Items.GetItem(descriptor.Id).Delete();
            Console.WriteLine("items left: {0}", repository.Descriptors.Count());
            return 0;
        }

        /// <summary>
        /// The lines after each line that is the word given (comments and blank lines left out).
        /// </summary>
        private static IEnumerable<List<string>> Blocks(IEnumerable<string> lines, string start)
        {
            List<string> block = null;
            foreach (var line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                if (line == start || line.StartsWith(start + " "))
                {
                    if (block != null) yield return block;
                    block = new List<string>();
                }
                else block.Add(line);
            }
            if (block != null) yield return block;
        }

        private static void FillFormset(IFormsetData formset, IEnumerable<string> lines)
        {
            foreach (var line in lines)
            {
                var parts = line.Split(new[] { ' ' }, 2);
                var pair = parts[1].Split(new[] { '=' }, 2);
                switch (parts[0])
                {
                    case "meta":
                        var key = MetadataTypeDescriptorRegistry.Parse(pair[0]) ?? MetadataTypeDescriptorRegistry.GenerateDynamicDescriptor<Variant>(pair[0]);
                        formset.MetadataValues.GetItem(key, true).Value = Variant.FromRawValue(RuntimeValueProxy<CalcValue>.Proxy.CreateFromMxPrefixedString(pair[1]));
                        break;
                    case "cell":
                        formset.Cells.GetItem(pair[0], true).Value = RuntimeValueProxy<CalcValue>.Proxy.CreateFromMxPrefixedString(pair[1]);
                        break;
                    case "attach":
                        formset.Attachments.GetItem(pair[0], true).WriteData(Encoding.UTF8.GetBytes(pair[1]));
                        break;
                }
            }
        }

        private static Variant Value(string text)
        {
            bool flag;
            int number;
            if (bool.TryParse(text, out flag)) return flag;
            if (int.TryParse(text, out number)) return number;
            return text;
        }

        private static string Text(IMetadata<Variant> metadata, string name)
        {
            var key = MetadataTypeDescriptorRegistry.Parse(name);
            return key != null && metadata.HasValue(key) ? metadata.GetValue(key).AsString : "";
        }
    }
}
