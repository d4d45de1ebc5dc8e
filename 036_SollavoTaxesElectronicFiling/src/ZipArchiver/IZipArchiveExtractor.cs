using System.Collections.Generic;
using System.IO;

namespace Sollavo.Taxes.ElectronicFiling.ZipArchiver
{
    /// <summary>
    /// Reads the entries of a zip archive; ZipArchiveExtractor implements it.
    /// </summary>
    public interface IZipArchiveExtractor
    {
        List<string> ArchiveEntryFileNames { get; }
        byte[] GetFileBytes(string filename);
        Stream GetFileStream(string filename);
    }
}
