/*
 * Writes a zip archive to a caller's stream one entry at a time. Each Add deflates the whole entry
 * into memory while computing its CRC, stores its sizes, time, date and header offset in a
 * DictionaryEntry, and then writes the local header followed by the compressed bytes. Close must
 * follow the last Add: WriteDictionary writes one central file header per entry in Add order and
 * records the directory's offset and size, and FinalizeDictionary writes the end record that
 * points back to it. Close flushes the writer but does not close the stream.
 */
#region Using Directives

using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.IO.Compression;
using Sollavo.Aldeno.CommonUtils;

#endregion Using Directives

namespace Sollavo.Aldeno.ArchiveUtils.Zip
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "writer.Write(System.UInt16)", Justification = "Dev. treats exceptions Ok for this class.")]
    public sealed class ArchiveBuilderZip : ArchiveBuilder
    {
        #region Private members

        /// <summary>
        /// Set by WriteDictionary; until it runs both stay zero, so calling FinalizeDictionary
        /// alone writes an end record with offset and size zero.
        /// </summary>
        private uint _directoryOffset = 0;
        private uint _directorySize = 0;
        private BinaryWriter _writer;
        private Crc32 _crc = new Crc32();
        private byte[] _buffer = new byte[30000];
        /// <summary>
        /// Kept in Add order; the central directory lists entries in this order, and the end
        /// record's entry count is this list's length.
        /// </summary>
        private List<DictionaryEntry> _dictionary = new List<DictionaryEntry>();

        private const int BufferSize = 100000;

        #endregion Private members

        #region Private methods

        /// <summary>
        /// Writes the zip local file header.
        /// </summary>
        /// <param name="entry">The entry.</param>
        private void WriteEntryToHeader(DictionaryEntry entry)
        {
            ZipLocalFileHeader header = new ZipLocalFileHeader();
            header.VersionToExtract = 20;
            header.GeneralPurposeBit = 0;
            // Method 8 is deflate, matching the DeflateStream in InternalWrite; with general
            // purpose bit 0 the CRC and sizes must already be in this header, which is why each
            // entry is fully compressed before the header is written.
            header.CompressionMethod = 8;
            header.LastModTime = entry.Time;
            header.LastModDate = entry.Date;
            header.Crc32 = entry.Crc32;
            header.CompressedSize = entry.CompressedSize;
            header.UncompressedSize = entry.Size;
            header.FileName = entry.FileName;
            header.ExtraLength = 0;
            header.Write(_writer);
        }

        /// <summary>
        /// Writes the zip file header to archive.
        /// </summary>
        /// <param name="entry">The entry.</param>
        private void WriteEntryToDictionary(DictionaryEntry entry)
        {
            ZipFileHeader header = new ZipFileHeader();
            header.VersionMadeWith = 20;
            header.VersionToExtract = 20;
            header.GeneralPurposeBit = 0;
            header.CompressionMethod = 8;
            header.LastModTime = entry.Time;
            header.LastModDate = entry.Date;
            header.Crc32 = entry.Crc32;
            header.CompressedSize = entry.CompressedSize;
            header.UncompressedSize = entry.Size;
            header.FileName = entry.FileName;
            header.ExtraLength = 0;
            // Lets a reader jump from the central directory back to this entry's local header.
            header.OffsetToLocalHeader = entry.HeaderOffset;
            header.Write(_writer);
        }

        /// <summary>
        /// Writes the dictionary to zip archive.
        /// </summary>
        private void WriteDictionary()
        {
            // After all Add calls, this is the position just past the last entry's compressed
            // data.
            _directoryOffset = (uint)_writer.BaseStream.Position;
            foreach (DictionaryEntry entry in _dictionary)
            {
                WriteEntryToDictionary(entry);
            }
            // Example: a directory that starts at 1000 and ends at 1150 gives a size of 150.
            _directorySize = (uint)_writer.BaseStream.Position - _directoryOffset;
        }

        /// <summary>
        /// Creates and writes the Central Directory Structure to file.
        /// </summary>
        public void FinalizeDictionary()
        {
            var endOfDirectory = new ZipEndOfCentralDirectory();
            endOfDirectory.DiskNumber = 0;
            endOfDirectory.StartDiskNumber = 0;
            // The cast to ushort wraps, so 65536 entries would be recorded as 0.
            endOfDirectory.TotalEntryNumber = (ushort) _dictionary.Count;
            endOfDirectory.TotalEntryNumberOnDisk = (ushort) _dictionary.Count;
            endOfDirectory.DirectorySize = _directorySize;
            endOfDirectory.OffsetOfDirectory = _directoryOffset;
            endOfDirectory.CommentLength = 0;
            endOfDirectory.Write(_writer);
        }



        /// <summary>
        /// Encodes the DOS time.
        /// </summary>
        /// <param name="second">The second.</param>
        /// <param name="minute">The minute.</param>
        /// <param name="hour">The hour.</param>
        /// <returns>Zip contained resulting value.</returns>
        private static ushort EncodeDOSTime(int second, int minute, int hour)
        {
            // Puts the hour at bit 11, the minute at bit 5 and the given second in the low bits;
            // 13:45:20 gives 26624 + 1440 + 20 = 28084.
            return (ushort)((hour << 11) + (minute << 5) + second);
        }

        /// <summary>
        /// Encodes the DOS date.
        /// </summary>
        /// <param name="day">The day.</param>
        /// <param name="month">The month.</param>
        /// <param name="year">The year.</param>
        /// <returns>Zip contained resulting value.</returns>
        private static ushort EncodeDOSDate(int day, int month, int year)
        {
            // The year is stored as an offset from 1980 starting at bit 9; an offset of 3 with
            // month 4 and day 5 gives 1536 + 128 + 5 = 1669.
            return (ushort)(((year - 1980) << 9) + (month << 5) + day);
        }

        /// <summary>
        /// Internals the write.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="data">The data.</param>
        private void InternalWrite(string path, Stream data)
        {
            using (var compressed = new MemoryStream())
            {
                _crc.Reset();
                // leaveOpen keeps the memory stream usable after the deflater is disposed;
                // disposing it flushes the final block, so compressed.Length is final only after
                // this block ends.
                using (DeflateStream defStream = new DeflateStream(compressed, CompressionMode.Compress, true))
                {
                    // Rewinding stores the whole input from its start, whatever its current
                    // position, so the input must be seekable.
                    data.Position = 0;
                    int bytesRead;
                    while ((bytesRead = data.Read(_buffer, 0, _buffer.Length)) > 0)
                    {
                        _crc.Update(_buffer, 0, bytesRead);
                        defStream.Write(_buffer, 0, bytesRead);
                    }
                }

                //store information
                DictionaryEntry newEntry = new DictionaryEntry();
                newEntry.FileName = path;
                DateTime current = DateTime.Now;
                newEntry.Time = EncodeDOSTime(current.Second, current.Minute, current.Hour);
                newEntry.Date = EncodeDOSDate(current.Day, current.Month, current.Year);
                newEntry.Size = (uint)data.Length;
                newEntry.CompressedSize = (uint)compressed.Length;
                newEntry.Crc32 = _crc.Value;
                // Captured before the header is written, so the central directory points at the
                // header's first byte.
                newEntry.HeaderOffset = (uint)_writer.BaseStream.Position;
                _dictionary.Add(newEntry);
                WriteEntryToHeader(newEntry);

                // Rewound so the compressed bytes are copied in full, directly after the local
                // header.
                compressed.Position = 0;
                CommonUtils.Utilities.CopyTo(compressed, _writer.BaseStream);
            }
        }

        #endregion Private methods

        #region Public methods

        public ArchiveBuilderZip(Stream archive)
        {
            if (archive == null)
            {
                throw new ArgumentNullException("archive");
            }
            _writer = new BinaryWriter(archive);
        }

        /// <summary>
        /// Adds entry to archive.
        /// </summary>
        /// <param name="path">Entry path to put into dictionary. Consider keeping slashes suited for directory separator character of the target system.</param>
        /// <param name="data">Entry contents.</param>
        public override void Add(string path, Stream data)
        {
            if (String.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            InternalWrite(path, data);
        }

        /// <summary>
        /// Finalize and close the builder.
        /// </summary>
        public override void Close()
        {
            //write zip dictionary
            WriteDictionary();

            //write dictionary length
            FinalizeDictionary();

            //flush
            _writer.Flush();
        }

        /// <summary>
        /// Gets default archive extension.
        /// </summary>
        /// <value>Archive Extension</value>
        public override string DefaultExtension
        {
            get { return ".zip"; }
        }

        #endregion Public methods

        #region Private type

        /// <summary>
        /// One record per added entry, holding the values that both the local header and the
        /// central file header need.
        /// </summary>
        private class DictionaryEntry
        {
            public string FileName;
            public ushort Time;
            public ushort Date;
            public uint Crc32;
            public uint HeaderOffset;
            public uint CompressedSize;
            public uint Size;
        }

        #endregion Private type
    }
}
