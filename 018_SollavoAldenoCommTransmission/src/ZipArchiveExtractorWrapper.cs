/*
 * Unpacks every entry of a zip stream into memory during construction, keyed by entry name with
 * case-insensitive, current-culture comparison. Later lookups never read the archive again. Each
 * getter resolves a name to its buffered MemoryStream. A name that is not present surfaces as a
 * FileNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sollavo.Aldeno.ArchiveUtils.Zip;
using Sollavo.Aldeno.ArchiveUtils;

namespace Sollavo.Aldeno.Comm.Transmission
{
    class ZipArchiveExtractorWrapper : IArchiveExtractorWrapper
    {
        /// <summary>
        /// Because keys ignore case, entries named "A.xml" and "a.xml" collide, and the Add in the
        /// constructor then throws an ArgumentException.
        /// </summary>
        Dictionary<string, MemoryStream> _entryDictionary = new Dictionary<string, MemoryStream>(StringComparer.CurrentCultureIgnoreCase);

        internal ZipArchiveExtractorWrapper(Stream archiveStream)
        {
            ArchiveEntryCollectionZip entryCollection = new ArchiveEntryCollectionZip();
            entryCollection.Archive = archiveStream;

            foreach(ArchiveEntry entry in entryCollection)
            {
                MemoryStream entryStream = new MemoryStream();
                entry.Read(entryStream);
                _entryDictionary.Add(entry.Name, entryStream);
            }
        }

        /// <summary>
        /// Reads from the stream that GetFileStream has just rewound, so the array covers the whole
        /// entry.
        /// </summary>
        public byte[] GetFileBytes(string filename)
        {
            Stream stream = GetFileStream(filename);
            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, (int)stream.Length);
            return bytes;
        }

        /// <summary>
        /// Copies the entry's bytes and passes the copy to InOutAdaptorFactory.
        /// </summary>
        public ByteArrayIn GetByteArrayIn(string filename)
        {
            return InOutAdaptorFactory.CreateByteArrayIn(GetFileBytes(filename));
        }
        

        /// <summary>
        /// Returns the cached stream itself, so all callers for one name share a single position.
        /// That position is reset to 0 on each call.
        /// </summary>
        public Stream GetFileStream(string filename)
        {
            try
            {
                MemoryStream stream = _entryDictionary[filename];
                stream.Position = 0;
                return stream;
            }
            catch (Exception ex)
            {
                // Any failure, such as a KeyNotFoundException for an absent name or an
                // ArgumentNullException for a null name, is rethrown as FileNotFoundException with
                // the original kept as the inner exception.
                throw new FileNotFoundException(string.Format("File not found in archive: {0}",filename), ex);
            }
        }
    }
}
