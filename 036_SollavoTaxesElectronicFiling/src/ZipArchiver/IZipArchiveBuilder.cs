using System.IO;

namespace Sollavo.Taxes.ElectronicFiling.ZipArchiver
{
    /// <summary>
    /// Builds a zip archive from named entries; ZipArchiveBuilder implements it.
    /// </summary>
    public interface IZipArchiveBuilder
    {
        void Add(string filePath, Stream stream);
        void Add(string filePath, byte[] bytes);
        byte[] ToBytes();
        long ByteCount();
        Stream ToStream();
    }
}
