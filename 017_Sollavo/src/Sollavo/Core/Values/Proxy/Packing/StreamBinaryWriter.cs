/*
 * Writes the packed format to a stream through BinaryWriter over a NoCloseStream. Reserve does
 * nothing here, and the parameterless constructor leaves BinaryWriter's default of Stream.Null.
 */
using System.IO;
using System.Text;

namespace Sollavo.Core.Values.Proxy.Packing
{
    public class StreamBinaryWriter : BinaryWriter, IBinaryWriter
    {
        public StreamBinaryWriter()
        {
            
        }
        public StreamBinaryWriter(Stream output)
            : base(new NoCloseStream(output))
        {
        }
        public StreamBinaryWriter(Stream output, Encoding encoding)
            : base(new NoCloseStream(output), encoding)
        {
        }

        public void Reserve(int size)
        {
        }
    }
}
