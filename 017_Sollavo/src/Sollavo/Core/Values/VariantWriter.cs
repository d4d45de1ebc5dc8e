/*
 * Writes Variant values to a binary writer. VariantWriterBase is a packed-writer visitor whose
 * Write hands a variant's raw value to ValueProxy.Accept and returns the count Accept reports.
 * VariantWriter fixes the types to Variant and CalcValue and keeps one static instance. Every
 * factory method pairs that instance with a binary writer in a VariantWriterInstance. The
 * factories differ only in the interface they return and in whether they wrap a Stream themselves.
 * Primitive writes go straight to the binary writer and bypass the visitor.
 */
using Binary = Sollavo.Core.Values.Proxy.Packing;

namespace Sollavo.Core.Values
{
    using Proxy;
    using Proxy.Packing;
    using Runtime.DataModel.Serialization;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class VariantWriterBase<TVariant, TValue> : Binary.PackedWriterVisitor<TValue>
        where TVariant: VariantBase<TVariant, TValue>, new()
    {
        public int Write(Binary.IBinaryWriter writer, TVariant value)
        {
            // The target writer is passed in on each call rather than stored, which lets a single
            // visitor serve many writers.
            return ValueProxy<TValue>.Accept(writer, value.RawValue, this);
        }
    }

    public class VariantWriter: VariantWriterBase<Variant, CalcValue>
    {
        /// <summary>
        /// Shared by every VariantWriterInstance made through the factories below.
        /// </summary>
        private static readonly VariantWriter _variantWriter = new VariantWriter();

        public static IVariantWriter CreateVariantWriter(Stream stream)
        {
            return new VariantWriterInstance(
                new Binary.StreamBinaryWriter(stream),
                _variantWriter);
        }

        public static IStreamWriter<Variant> CreateStreamWriter(Stream stream)
        {
            return new VariantWriterInstance(
                new Binary.StreamBinaryWriter(stream),
                _variantWriter);
        }


        public static IVariantWriter CreateVariantWriter(Binary.IBinaryWriter binaryWriter)
        {
            return new VariantWriterInstance(
                binaryWriter,
                _variantWriter);
        }

        public static IStreamWriter<Variant> CreateStreamWriter(Binary.IBinaryWriter binaryWriter)
        {
            return new VariantWriterInstance(
                binaryWriter,
                _variantWriter);
        }


    }

    public class VariantWriterInstance : IVariantWriter, IStreamWriter<Variant>
    {
        private readonly Binary.IBinaryWriter _binaryWriter;
        private readonly VariantWriter _variantWriter;

        public VariantWriterInstance(Binary.IBinaryWriter binaryWriter, VariantWriter variantWriter)
        {
            _binaryWriter = binaryWriter;
            _variantWriter = variantWriter;
        }

        public int Write(Variant value)
        {
            return _variantWriter.Write(_binaryWriter, value);
        }
        public int WriteAll(IEnumerable<Variant> values)
        {
            // Writes every value in order and adds up the counts each Write returns, giving 0 for
            // an empty sequence. Enumerable.Sum over int is checked, so a total above int.MaxValue
            // throws OverflowException.
            return values.Sum((v) => Write(v));
        }

        public void Write(bool value)
        {
            _binaryWriter.Write(value);
        }


        void IStreamWriter<Variant>.Write(int value)
        {
            // A negative int goes out as its unsigned bit pattern, so -1 is written as 4294967295.
            // VariantReader casts it back to int.
            _binaryWriter.Write7BitEncodedInt((uint)value);
        }

        void IStreamWriter<Variant>.Write(string value)
        {
            _binaryWriter.WriteString(value);
        }

        void IStreamWriter<Variant>.Write(Variant value)
        {
            // Forwards to the public Write, so both interfaces produce identical bytes.
            Write(value);
        }

        // The packed format has no record marks.
        void IStreamWriter<Variant>.WriteDbgStart(string recordName)
        {
        }

        void IStreamWriter<Variant>.WriteDbgEnd()
        {
        }
    }
}
