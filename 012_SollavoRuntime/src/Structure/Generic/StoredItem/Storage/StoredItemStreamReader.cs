/*
 * Rebuilds a stored item from a stream: a string holding the item's data-contract XML is
 * deserialized into a new T, then the metadata values that follow it in the stream are read into
 * that item.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.Structure.Generic.Data.Serialization
{
    /// <summary>
    /// Reads what StoredItemStreamWriter wrote back into a new item.
    /// </summary>
    public class StoredItemStreamReader<T> where T : IMetadataItemProvider
    {
        private readonly IStreamReader<RawValue> _reader;

        public StoredItemStreamReader(IStreamReader<RawValue> reader)
        {
            _reader = reader;
        }

        public T Read()
        {
            T item;
            // The XML string must be read first, because the metadata after it is read into the
            // item this makes.
            using (var xml = XmlReader.Create(new StringReader(_reader.ReadString())))
                item = (T)new DataContractSerializer(typeof(T)).ReadObject(xml);
            new MetadataStreamReader(new VariantReaderAdaptor(_reader)).Read(item.MetadataValues);
            return item;
        }
    }
}
