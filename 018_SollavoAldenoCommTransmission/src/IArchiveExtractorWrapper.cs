/*
 * A contract for reading one named entry out of an archive as bytes, as a Stream or as a
 * ByteArrayIn.
 */
using System.IO;

namespace Sollavo.Aldeno.Comm.Transmission
{
	public interface IArchiveExtractorWrapper
    {
        byte[] GetFileBytes(string filename);
        Stream GetFileStream(string filename);
        ByteArrayIn GetByteArrayIn(string filename);
    }
}
