/*
 * Reads the packed format from a stream through BinaryReader over a NoCloseStream. ViewBytes
 * returns a fresh array at offset 0.
 */
using System.IO;
using System.Text;

namespace Sollavo.Core.Values.Proxy.Packing
{
    public class StreamBinaryReader : BinaryReader, IBinaryReader
    {
        public StreamBinaryReader(Stream input)
            : base(new NoCloseStream(input))
        {
        }
        public StreamBinaryReader(Stream input, Encoding encoding)
            : base(new NoCloseStream(input), encoding)
        {
        }

        public bool ReadBool()
        {
            // Any nonzero byte reads as true.
            return (ReadByte() != 0);
        }

        public byte[] ViewBytes(int count, out int offset)
        {
            offset = 0;
            return ReadBytes(count);
        }
    }
}
