/*
 * Reads primitives and runtime values from a packed binary stream. Ints are 7-bit encoded unsigned
 * values cast to int, and strings may be null. Values are unpacked with the array creator and a
 * callback for special value types. The only special type handled is a reference, which is loaded
 * by the supplied delegate and wrapped in a proxy value.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Serialization {
	using System;
	using System.IO;
	using Sollavo.Runtime.Reference;
	using Calculation.Values;
	using Calculation.Values.Services;
	using Core.IO;
	using Core.Values;
	using Core.Values.Proxy.Packing;

	public class PackedBinaryStreamReader : IStreamReader<RawValue> {
		readonly BinaryReader _reader;
	    private readonly IArrayCreator _arrayCreator;
	    private readonly Func<BinaryReader, IReference> _loadPackedReference;

		public PackedBinaryStreamReader(BinaryReader reader, IArrayCreator arrayCreator, Func<BinaryReader, IReference> loadPackedReference) {
			_reader = reader;
            _loadPackedReference = loadPackedReference;
		    _arrayCreator = arrayCreator;
		}

		/// <summary>
		/// A null stream leaves _reader null; otherwise the stream is wrapped in a
		/// NoCloseBinaryReader.
		/// </summary>
		public PackedBinaryStreamReader(Stream readStream, IArrayCreator arrayCreator, Func<BinaryReader, IReference> loadPackedReference) {
			if (readStream != null) {
				_reader = new NoCloseBinaryReader(readStream);
			}
		    _arrayCreator = arrayCreator;
		    _loadPackedReference = loadPackedReference;
		}

        public bool ReadBool() {
            return _reader.ReadBool();
        }

        int IStreamReader<RawValue>.ReadInt() {
            // In an unchecked context values above int.MaxValue wrap negative, so 4294967295 reads
            // as -1 and 2147483648 as int.MinValue.
            return (int)_reader.Read7BitEncodedUInt();
        }

        string IStreamReader<RawValue>.ReadString() {
            return _reader.ReadNullableString();
        }

        RawValue IStreamReader<RawValue>.ReadValue() {
	        return _reader.UnpackRuntimeValue(_arrayCreator, HandleSpecialValueTypes);
        }

        private RawValue HandleSpecialValueTypes(BinaryReader reader, PackedValueType valueType) {
	        // Any special type other than Reference throws ArgumentOutOfRangeException.
	        switch (valueType) {
                case PackedValueType.Reference:
                    return LoadPackedReference(reader);
	            default:
	                throw new ArgumentOutOfRangeException("valueType");
	        }
	    }

        private RawValue LoadPackedReference(BinaryReader reader) {
            var reference = _loadPackedReference(reader);
            return RuntimeValueProxy.Proxy.CreateValue(reference);
        }
	}
}
