/*
 * Creates runtime byte-array values. Only errors have a byte form; references, lambdas and
 * reflected references throw NotSupportedException.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;
using Sollavo.Core.Values.Proxy.Implementation.ByteArray;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy.Implementation.ByteArray
{
    public partial class RuntimeByteArrayValueCreator : OpenByteArrayValueCreator<RuntimeByteArrayValueProxy>,
        IRuntimeValueCreator<byte[]>
    {
        internal RuntimeByteArrayValueCreator()
        {
        }

        public byte[] CreateValue(CalcValueError value)
        {
            // An error is a single byte with high nibble 0xE and the error number, masked to four
            // bits, in the low nibble. Error 7 gives 0xE7, and numbers above 15 lose their upper
            // bits.
            return new[] {(byte) (0xE0 | ((int) value & 0x0F))};
        }

        /// <summary>
        /// The packed byte form has no encoding for references and lambdas.
        /// </summary>
        public byte[] CreateValue(IReference reference)
        {
            throw new System.NotSupportedException("A byte array value cannot hold a reference.");
        }

        public byte[] CreateValue(RuntimeLambda<byte[]> lambda)
        {
            throw new System.NotSupportedException("A byte array value cannot hold a lambda.");
        }

        public byte[] CreateReflectReference(byte[] innerReference)
        {
            throw new System.NotSupportedException("A byte array value cannot hold a reference.");
        }
    }
}
