using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// A container's metadata kept in one file of its store ("master.meta", "container.meta"):
    /// the count of values, then each key's name and its value, in the packed binary format of
    /// the formset data. A name read back is the registered key of that name, or a new key of the
    /// name (equal to the keys the code declares, such as FormMasterMetadata's).
    /// </summary>
    public class ContainerMetadataFile : IDescriptorReader, IDescriptorWriter
    {
        static ContainerMetadataFile()
        {
            // The storage keys register themselves; they must be registered before a name is
            // looked up, or the name would make a key unequal to theirs.
            RuntimeHelpers.RunClassConstructor(typeof(StorageMetadata).TypeHandle);
        }

        private readonly string _fileName;

        public ContainerMetadataFile(string fileName)
        {
            _fileName = fileName;
        }

        public IItemProvider<MetadataKey, IMetadataValue> Read(IContainerStore store)
        {
            var metadata = new DictionaryMetadata();
            byte[] data = store.ReadFile(_fileName);
            if (data != null && data.Length > 0)
            {
                using (var stream = new MemoryStream(data))
                {
                    var reader = new VariantReaderAdaptor(new PackedBinaryStreamReader(stream, null, null));
                    int count = reader.ReadInt();
                    for (int i = 0; i < count; i++)
                    {
                        string name = reader.ReadString();
                        var key = MetadataTypeDescriptorRegistry.Parse(name)
                            ?? new MetadataKey { Name = name, IntrinsicType = typeof(Variant), PersistValue = true };
                        metadata.SetValue(key, reader.ReadValue());
                    }
                }
            }
            return new MetadataItemProviderAdapter(metadata);
        }

        public void Write(IContainerStore store, IItemProvider<MetadataKey, IMetadataValue> metadata)
        {
            List<IMetadataValue> values = metadata.Items.Where(v => v.Value != null).ToList();
            using (var stream = new MemoryStream())
            {
                var writer = new VariantWriterAdaptor(new PackedBinaryStreamWriter(stream));
                writer.Write(values.Count);
                foreach (var value in values)
                {
                    writer.Write(value.Id.Name);
                    writer.Write(value.Value);
                }
                store.WriteFile(_fileName, stream.ToArray());
            }
        }
    }
}
