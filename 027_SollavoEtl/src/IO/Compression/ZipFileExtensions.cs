using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace Sollavo.Etl.IO.Compression
{
    /// <summary>
    /// Finding and reading entries of a schema archive.
    /// </summary>
    public static class ZipFileExtensions
    {
        /// <summary>
        /// The entries named fileName, at the top or in any folder of the archive, ignoring case.
        /// </summary>
        public static IEnumerable<string> ResolveMatchingFileNames(this ZipFile zipFile, string fileName)
        {
            return zipFile.Cast<ZipEntry>()
                .Where(e => e.IsFile && (e.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase)
                                         || e.Name.EndsWith("/" + fileName, StringComparison.OrdinalIgnoreCase)))
                .Select(e => e.Name)
                .ToList();
        }

        /// <summary>
        /// The entry's content, read into memory; an entry that isn't there throws.
        /// </summary>
        public static Stream GetContentStream(this ZipFile zipFile, string entryName)
        {
            var entry = zipFile.GetEntry(entryName);
            if (entry == null) throw new FileNotFoundException("The archive has no entry " + entryName, entryName);
            var content = new MemoryStream();
            using (var input = zipFile.GetInputStream(entry)) input.CopyTo(content);
            content.Position = 0;
            return content;
        }
    }

    /// <summary>
    /// Resolves schema includes and imports to entries of the archive, relative to the folder of
    /// the root schema's entry.
    /// </summary>
    public class ZipFileXmlResolver : XmlResolver, IDisposable
    {
        private readonly ZipFile _zipFile;
        private readonly Uri _rootUri;
        private readonly bool _closeZipFile;

        public ZipFileXmlResolver(ZipFile zipFile, string rootEntryName, bool closeZipFile)
        {
            _zipFile = zipFile;
            _rootUri = new Uri("zip:///" + rootEntryName);
            _closeZipFile = closeZipFile;
        }

        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            return new Uri(baseUri != null && baseUri.IsAbsoluteUri ? baseUri : _rootUri, relativeUri);
        }

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            return _zipFile.GetContentStream(Uri.UnescapeDataString(absoluteUri.AbsolutePath.TrimStart('/')));
        }

        public void Dispose()
        {
            if (_closeZipFile) _zipFile.Close();
        }
    }
}
