using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.Structure.Generic.Data.Serialization
{
    /// <summary>
    /// Writes a stored item into a value stream: its data contract (as XML text), then its
    /// metadata values.
    /// </summary>
    public class StoredItemStreamWriter<T> where T : IMetadataItemProvider
    {
        private readonly IStreamWriter<RawValue> _writer;

        public StoredItemStreamWriter(IStreamWriter<RawValue> writer)
        {
            _writer = writer;
        }

        public void Write(T data)
        {
            var text = new StringWriter();
            using (var xml = XmlWriter.Create(text))
                new DataContractSerializer(typeof(T)).WriteObject(xml, data);
            _writer.Write(text.ToString());
            new MetadataStreamWriter(new VariantWriterAdaptor(_writer)).Write(data.MetadataValues);
        }
    }
}
