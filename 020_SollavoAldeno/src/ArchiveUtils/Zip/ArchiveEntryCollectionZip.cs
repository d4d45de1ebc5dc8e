/*
 * Reads entries from a zip archive held in a stream. Enumerating copies the whole stream into
 * memory, scans backward for the end-of-central-directory record, follows its offset and walks the
 * central file headers in order. For each header it reads past the matching local header and
 * yields an entry that shares the in-memory stream, so reading starts at the entry's data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sollavo.Utilities.Archiver.Zip;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;

namespace Sollavo.Aldeno.ArchiveUtils.Zip
{
    /// <summary>
    /// Zip type implementation for ArchiveCollection interface.
    /// Public type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1039:ListsAreStronglyTyped", Justification = "Dev. treats exceptions Ok for this class.")]
    public sealed class ArchiveEntryCollectionZip : ArchiveEntryCollection
    {
        #region Private type

        private class ArchiveEntryZip : ArchiveEntry
        {
            private Stream _stream;

            private ZipFileHeader _header;

            /// <summary>
            /// An entry counts as a directory only when its name ends with the platform separator,
            /// so names that use another separator are not treated as directories.
            /// </summary>
            private readonly string _pathSeparator = new string(Path.DirectorySeparatorChar, 1);

            public ArchiveEntryZip(ZipFileHeader header, Stream stream)
            {
                _stream = stream;
                _header = header;
            }

            public override string Name
            {
                get { return _header.FileName; }
            }

            public override bool IsDirectory
            {
                get
                {
                    return _header.FileName.EndsWith(_pathSeparator,
                        StringComparison.OrdinalIgnoreCase);
                }
            }

            public override long Read(Stream output)
            {
                if (output == null)
                {
                    throw new ArgumentNullException("output");
                }

                long bytesRead = 0;
                // Any nonzero method is read as deflate; zero means stored, and UncompressedSize
                // bytes are copied.
                if (_header.CompressionMethod > 0)
                {
                    // leaveOpen keeps the shared stream open for later entries when this
                    // decompressor is disposed.
                    using (Stream inputStream = new DeflateStream(_stream, CompressionMode.Decompress, true))
                    {
                        bytesRead = CommonUtils.Utilities.CopyTo(inputStream, output);
                    }                   
                }
                else
                {
                    bytesRead = Sollavo.Aldeno.CommonUtils.Utilities.CopyTo(_stream, output, (int) _header.UncompressedSize);
                }

                return bytesRead;
            }
        }

        #endregion Private type

        #region Private members

        /// <summary>
        /// Finds the end of central directory position.
        /// </summary>
        /// <param name="archive">The archive.</param>
        /// <returns>Index of the record or -1 if not found.</returns>
        static private long FindEndOfCentralDirectoryPosition(byte[] archive)
        {
            ushort signature = ZipElement.Signature;
            ushort centralSignature = (ushort)ZipElementType.EndOfCentralDirectory;
            Byte[] signatureBytes = BitConverter.GetBytes(signature);
            Byte[] centralSignatureBytes = BitConverter.GetBytes(centralSignature);
            // Scanning from the end finds the last marker, which passes over matching bytes
            // earlier in the data; i stops at 3 so i - 3 never goes negative, and arrays shorter
            // than four bytes return -1.
            for (int i = archive.Length - 1; i > 2; i--)
            {
                if ( archive[i-3] == signatureBytes[0] &&
                     archive[i-2] == signatureBytes[1] &&
                     archive[i-1] == centralSignatureBytes[0] &&
                     archive[i] == centralSignatureBytes[1] )
                {
                    return i - 3;
                }
            }

            return -1;
        }
        #endregion Private members

        #region Public methods

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.</returns>
        public override IEnumerator<ArchiveEntry> GetEnumerator()
        {
            // This runs on the first MoveNext, because the method is an iterator; rewinding
            // ignores the caller's current position.
            byte[] content = new byte[Archive.Length];
            Archive.Position = 0;
            Archive.Read(content, 0, content.Length);
            long directoryPosition = FindEndOfCentralDirectoryPosition(content);
            if (directoryPosition == -1)
            {
                throw new ZipArchiveException("Zip central directory couldn't be found.");
            }

            using (BinaryReader reader = new BinaryReader(new MemoryStream(content)))
            {
                //point to end of directory 
                reader.BaseStream.Position = directoryPosition;
                ZipEndOfCentralDirectory endOfDirectory = ZipEndOfCentralDirectory.Read(reader);
                reader.BaseStream.Position = endOfDirectory.OffsetOfDirectory;

                //enumerate all files contained
                ZipElement element = ZipElement.Read(reader);
                // The loop stops at the first element that is not a central file header, usually
                // the end record; an unknown element type throws from ZipElement.Read.
                while (element.IsKindOf(ZipElementType.FileHeader))
                {
                    ZipFileHeader fileHeader = (ZipFileHeader)element;
                    long oldPosition = reader.BaseStream.Position;
                    try
                    {
                        reader.BaseStream.Position = fileHeader.OffsetToLocalHeader;
                        ZipLocalFileHeader.Read(reader);
                        // Read each entry before the next MoveNext: resuming runs the finally
                        // block, which moves the shared stream back, and finishing disposes the
                        // reader and its stream.
                        yield return new ArchiveEntryZip(fileHeader, reader.BaseStream);
                    }
                    finally
                    {
                        reader.BaseStream.Position = oldPosition;
                    }
                    element = ZipElement.Read(reader);
                }
            }
        }
        #endregion Public methods
    }
}
