/*
 * Reads every entry of a zip stream into memory during construction. Names are kept in archive
 * order, and each entry's data sits in its own MemoryStream keyed by name. Later lookups are
 * served from those cached streams.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Sollavo.Taxes.ElectronicFiling.ZipArchiver
{
    public class ZipArchiveExtractor : IZipArchiveExtractor
    {
        private List<string> archiveEntryFileNames;
        /// <summary>
        /// Keys compare case-insensitively under the current culture. Two entries whose names
        /// differ only in case, or a repeated name, make Add throw ArgumentException in the
        /// constructor.
        /// </summary>
        private Dictionary<string, MemoryStream> archiveEntryDictionary =
            new Dictionary<string, MemoryStream>(StringComparer.CurrentCultureIgnoreCase);


        public ZipArchiveExtractor(Stream archiveStream)
        {
            archiveEntryFileNames = new List<string>();
            Sollavo.Aldeno.ArchiveUtils.Zip.ArchiveEntryCollectionZip archiveEntryList = new Sollavo.Aldeno.ArchiveUtils.Zip.ArchiveEntryCollectionZip();
            archiveEntryList.Archive = archiveStream;
            foreach (Sollavo.Aldeno.ArchiveUtils.ArchiveEntry archiveEntry in archiveEntryList)
            {
                MemoryStream archiveEntryData = new MemoryStream();
                archiveEntry.Read(archiveEntryData);
                archiveEntryFileNames.Add(archiveEntry.Name);
                archiveEntryDictionary.Add(archiveEntry.Name, archiveEntryData);
            }
        }

        /// <summary>
        /// Gets a list of all extracted entry file names.
        /// </summary>
        public List<string> ArchiveEntryFileNames
        {
            get { return archiveEntryFileNames; }
        }

        /// <summary>
        /// Get all the data for this file entry and store it in a byte array.
        /// </summary>
        public byte[] GetFileBytes(string filename)
        {
            Stream fileStream = GetFileStream(filename);
            byte[] fileData = new byte[fileStream.Length];
            // Reads from position 0, which GetFileStream has just set, and leaves the shared
            // stream at its end.
            fileStream.Read(fileData, 0, (int)fileStream.Length);
            return fileData;
        }

        /// <summary>
        /// Get  a stream for this entry in this zip archive
        /// </summary>
        public Stream GetFileStream(string filename)
        {
            try
            {
                MemoryStream fileStream = archiveEntryDictionary[filename];
                // Every caller gets the same MemoryStream, rewound here, so reading one returned
                // stream moves the position seen by any other holder.
                fileStream.Position = 0;
                return fileStream;
            }
            catch (Exception ex)
            {
                // Wraps any failure, including KeyNotFoundException for an unknown name and
                // ArgumentNullException for a null one, as FileNotFoundException with the original
                // as the inner exception.
                throw new FileNotFoundException(String.Format("File not found in archive: {0}", filename), ex);
            }
        }


    }
}
