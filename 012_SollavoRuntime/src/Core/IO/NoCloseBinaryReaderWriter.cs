using System.IO;
using Sollavo.Core.Values.Proxy.Packing;

namespace Sollavo.Core.IO
{
    /// <summary>
    /// A binary reader that leaves its stream open when it is disposed; it also reads packed values.
    /// </summary>
    public class NoCloseBinaryReader : StreamBinaryReader
    {
        public NoCloseBinaryReader(Stream input)
            : base(input)
        {
        }
    }

    /// <summary>
    /// A binary writer that leaves its stream open when it is disposed; it also writes packed values.
    /// </summary>
    public class NoCloseBinaryWriter : StreamBinaryWriter
    {
        public NoCloseBinaryWriter(Stream output)
            : base(output)
        {
        }
    }
}
