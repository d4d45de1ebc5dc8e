using System.IO;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// The growable in-memory buffer that holds the data of a stream object while it is built,
    /// encoded or decoded.
    /// </summary>
    internal class BufferedStream : MemoryStream
    {
    }
}
