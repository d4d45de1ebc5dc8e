/*
 * Reads Variant values from a binary stream, exposing them both as a variant reader and as a
 * generic stream reader over one shared binary reader. Create wraps the stream in a
 * StreamBinaryReader and builds an end test from the stream's Position and Length. Read unpacks
 * one value through the shared creator visitor, and ReadAll repeats Read until that end test
 * holds. Primitive reads and variant reads advance the same cursor, so callers must read in the
 * order the values were written.
 */
using Binary = Sollavo.Core.Values.Proxy.Packing;

namespace Sollavo.Core.Values
{
    using Runtime.DataModel.Serialization;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Core.Values.Proxy.Packing;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class VariantReader : IVariantReader, IStreamReader<Variant>
    {
        private readonly Binary.IBinaryReader _binaryReader;
        /// <summary>
        /// One creator visitor is reused for every Read, and it turns each unpacked raw value into
        /// a Variant.
        /// </summary>
        private readonly VariantCreatorVisitor<CalcValue> _creator = new VariantCreatorVisitor<CalcValue>();
        private readonly System.Func<bool> _atEndOfStream;

        private VariantReader(Binary.IBinaryReader binaryReader, System.Func<bool> atEndOfStream)
        {
            _binaryReader = binaryReader;
            _atEndOfStream = atEndOfStream;
        }

        public static IVariantReader Create(Stream stream)
        {
            return new VariantReader(
                new Binary.StreamBinaryReader(stream),
                () => stream.Position >= stream.Length);
        }


        public Variant Read()
        {
            return _binaryReader.UnpackValue<UnusedType, CalcValue, Variant>(UnusedType.UnusedValue, _creator);
        }

        public IEnumerable<Variant> ReadAll()
        {
            // The end is checked before each value, so an empty stream yields nothing. Because
            // this is an iterator, no bytes are read until the sequence is enumerated.
            while (!_atEndOfStream())
            {
                yield return Read();
            }
        }


        public bool ReadBool()
        {
            return _binaryReader.ReadBool();
        }

        int IStreamReader<Variant>.ReadInt()
        {
            // The cast undoes the writer's cast to uint, so an int written by
            // VariantWriterInstance comes back as the same int.
            return (int)_binaryReader.Read7BitEncodedInt();
        }

        string IStreamReader<Variant>.ReadString()
        {
            return _binaryReader.ReadString();
        }

        Variant IStreamReader<Variant>.ReadValue()
        {
            return Read();
        }

    }

}
