/*
 * Writes runtime values and primitives in packed binary form, leaving the transformation of each
 * RawValue to a visitor chosen by the constructor. The Stream constructor uses
 * RuntimePackedWriterVisitor, and the BinaryWriter constructor uses a reference-supporting visitor
 * built on a UniformIdCache.
 */
using System.IO;
using Sollavo.Core;
using Sollavo.Core.IO;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy.Packing;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data.Serialization
{
    // Writes runtime values in packed binary form.
    // All actual value transformations (runtime -> disk) are encapsulated in visitor objects.
    public class PackedBinaryStreamWriter : IStreamWriter<RawValue>
    {
        private readonly BinaryWriter _writer;
        private readonly IRuntimeValueVisitor<IBinaryWriter, RawValue, int> _packedWriter;

        public PackedBinaryStreamWriter(BinaryWriter writer, UniformIdCache uniformIdCache)
        {
            _writer = writer;
            _packedWriter = new RuntimePackedWriterSupportingReferences(uniformIdCache);
        }

        /// <summary>
        /// With a null stream, both fields stay null.
        /// </summary>
        public PackedBinaryStreamWriter(Stream writeStream)
        {
            if (writeStream != null)
            {
                _writer = new NoCloseBinaryWriter(writeStream);
                _packedWriter = new RuntimePackedWriterVisitor();
            }
        }

        public void Write(bool value)
        {
            _writer.Write(value);
        }

        void IStreamWriter<RawValue>.Write(int value)
        {
            // The int is cast to uint before encoding, so negative numbers are written as large
            // unsigned values; for example, -1 becomes 4294967295.
            _writer.Write7BitEncodedUInt((uint)value);
        }

        void IStreamWriter<RawValue>.Write(string value)
        {
            _writer.WriteStringOrNull(value);
        }

        void IStreamWriter<RawValue>.Write(RawValue value)
        {
            // Casts the BinaryWriter to IBinaryWriter, so a writer passed to the first constructor
            // must implement that interface, or this throws InvalidCastException.
            RuntimeValueProxy.Accept((IBinaryWriter)_writer, value, _packedWriter);
        }

        /// <summary>
        /// Debug record markers write nothing, so the stream holds only the data.
        /// </summary>
        public void WriteDbgStart(string recordName)
        {
            // No-op
        }

        public void WriteDbgEnd()
        {
            // No-op
        }
    }
}
