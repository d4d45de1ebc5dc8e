/*
 * Writes and reads metadata values in a stream of Variants. Each entry is a key name followed by
 * its value, and the reader consumes them in that same order. The two adaptors let these Variant
 * streams run over a stream of CalcValues by converting through the Variant's raw value.
 */
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.DataModel.Serialization;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Writes metadata values: the key by name, then the value.
    /// </summary>
    public class MetadataStreamWriter : ItemProviderStreamWriterBase<Variant, MetadataKey, IMetadataValue>
    {
        public MetadataStreamWriter(IStreamWriter<Variant> writer)
            : base(writer)
        {
        }

        public override void WriteKey(MetadataKey key)
        {
            // Only the key's name is stored; when the entry is read, the key is found again from
            // that name.
            Writer.Write(key.Name);
        }

        public override void WriteItem(IMetadataValue item)
        {
            Writer.Write(item.Value);
        }
    }

    /// <summary>
    /// Reads what MetadataStreamWriter wrote; a key name not registered becomes a dynamic key.
    /// </summary>
    public class MetadataStreamReader : ItemProviderStreamReaderBase<Variant, MetadataKey, IMetadataValue>
    {
        public MetadataStreamReader(IStreamReader<Variant> reader)
            : base(reader)
        {
        }

        public override MetadataKey ReadKey()
        {
            string name = Reader.ReadString();
            // A registered name yields its registered key; any other name gets a dynamic key for
            // Variant values, so an entry with an unknown name is still read into a value.
            return MetadataTypeDescriptorRegistry.Parse(name)
                ?? MetadataTypeDescriptorRegistry.GenerateDynamicDescriptor<Variant>(name);
        }

        public override void ReadItem(IMetadataValue item)
        {
            // The value read overwrites whatever the item already held.
            item.Value = Reader.ReadValue();
        }
    }

    /// <summary>
    /// Writes Variants into a raw value stream.
    /// </summary>
    public class VariantWriterAdaptor : IStreamWriter<Variant>
    {
        private readonly IStreamWriter<CalcValue> _inner;

        public VariantWriterAdaptor(IStreamWriter<CalcValue> inner)
        {
            _inner = inner;
        }

        public void Write(bool value) { _inner.Write(value); }

        public void Write(int value) { _inner.Write(value); }

        public void Write(string value) { _inner.Write(value); }

        /// <summary>
        /// Only RawValue reaches the inner stream; VariantReaderAdaptor rebuilds the Variant with
        /// FromRawValue.
        /// </summary>
        public void Write(Variant value) { _inner.Write(value.RawValue); }

        /// <summary>
        /// Debug record markers pass straight through to the inner writer.
        /// </summary>
        public void WriteDbgStart(string recordName) { _inner.WriteDbgStart(recordName); }

        public void WriteDbgEnd() { _inner.WriteDbgEnd(); }
    }

    /// <summary>
    /// Reads Variants from a raw value stream.
    /// </summary>
    public class VariantReaderAdaptor : IStreamReader<Variant>
    {
        private readonly IStreamReader<CalcValue> _inner;

        public VariantReaderAdaptor(IStreamReader<CalcValue> inner)
        {
            _inner = inner;
        }

        public bool ReadBool() { return _inner.ReadBool(); }

        public int ReadInt() { return _inner.ReadInt(); }

        public string ReadString() { return _inner.ReadString(); }

        /// <summary>
        /// Reverses the conversion made when a Variant is written.
        /// </summary>
        public Variant ReadValue() { return Variant.FromRawValue(_inner.ReadValue()); }
    }
}
