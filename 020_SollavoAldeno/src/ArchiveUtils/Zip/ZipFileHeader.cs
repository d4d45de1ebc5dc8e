using System;
using System.IO;
using Sollavo.Utilities.Archiver.Zip;
using System.Text;

namespace Sollavo.Aldeno.ArchiveUtils.Zip
{
    /// <summary>
    /// file header 
    /// </summary>
    internal class ZipFileHeader : ZipElement
    {
        #region Private fields

        private ushort _versionMadeWith;

        private ushort _versionToExtract;

        private ushort _generalPurposeBit;

        private ushort _compressionMethod;

        private ushort _lastModTime;

        private ushort _lastModDate;

        private uint _crc32;

        private uint _compressedSize;

        private uint _uncompressedSize;

        private ushort _extraLength;

        private ushort _diskNumberStart;

        private ushort _internalFileAttributes;

        /// <summary>
        /// Builders always write this default, because the property has no setter. Only a header
        /// read from an archive replaces it.
        /// </summary>
        private uint _externalFileAttributes = 32;

        private uint _offsetToLocalHeader;

        private string _fileName;

        private byte[] _extraData;

        #endregion Private fields

        #region Protected fileds

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>The type of the element.</value>
        protected override ZipElementType ElementType
        {
            get { return ZipElementType.FileHeader; }
        }

        #endregion Protected fileds

        #region Protected methods

        /// <summary>
        /// Internals the read.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void InternalRead(BinaryReader reader)
        {
            // The fixed part of the body is 42 bytes after the 4-byte prefix, in this exact order.
            // The name and the extra data follow, so a header is 46 bytes plus those lengths.
            VersionMadeWith = reader.ReadUInt16();
            VersionToExtract = reader.ReadUInt16();
            GeneralPurposeBit = reader.ReadUInt16();
            CompressionMethod = reader.ReadUInt16();
            LastModTime = reader.ReadUInt16();
            LastModDate = reader.ReadUInt16();
            Crc32 = reader.ReadUInt32();
            CompressedSize = reader.ReadUInt32();
            UncompressedSize = reader.ReadUInt32();
            // The name length comes before the fields that follow it, but the name bytes are only
            // read after the offset field.
            ushort fileNameLength = reader.ReadUInt16();
            _extraLength = reader.ReadUInt16();
            // The comment follows the extra data and is skipped.
            ushort fileCommentLength = reader.ReadUInt16();
            _diskNumberStart = reader.ReadUInt16();
            _internalFileAttributes = reader.ReadUInt16();
            _externalFileAttributes = reader.ReadUInt32();
            _offsetToLocalHeader = reader.ReadUInt32();
            byte[] bytes = reader.ReadBytes(fileNameLength);
            // Decoded as ASCII, so bytes above 127 become '?' and do not round-trip.
            _fileName = Encoding.ASCII.GetString(bytes, 0, bytes.Length);

            // Extra data is read only when present. Without it, _extraData stays null.
            if (_extraLength > 0)
            {
                _extraData = new byte[_extraLength];
                reader.Read(_extraData, 0, _extraLength);
            }
            reader.ReadBytes(fileCommentLength);
        }

        /// <summary>
        /// Internals the write.
        /// </summary>
        protected override void InternalWrite(BinaryWriter writer)
        {
            writer.Write(VersionMadeWith);
            writer.Write(VersionToExtract);
            writer.Write(GeneralPurposeBit);
            writer.Write(CompressionMethod);
            writer.Write(LastModTime);
            writer.Write(LastModDate);
            writer.Write(Crc32);
            writer.Write(CompressedSize);
            writer.Write(UncompressedSize);
            // ASCII writes one byte per character, so FileName.Length equals the number of name
            // bytes. Any non-ASCII character is written as '?'.
            writer.Write((ushort)FileName.Length);
            // The extra bytes read with the header follow the name.
            writer.Write(ExtraLength);
            // The comment length is always written as 0, so no comment bytes follow.
            writer.Write((ushort)0);        //file comment length
            writer.Write(DiskNumberStart);
            writer.Write(InternalFileAttributes);
            writer.Write(ExternalFileAttributes);
            // This offset must be the position of the entry's local header.
            // ArchiveEntryCollectionZip seeks there to reach the data.
            writer.Write(OffsetToLocalHeader);
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] bytes = encoding.GetBytes(FileName);
            writer.Write(bytes); 
            if (ExtraLength > 0 && _extraData != null)
            {
                writer.Write(_extraData);
            }
        }

        #endregion Protected methods

        #region Public properties

        /// <summary>
        /// Gets or sets the version made with.
        /// </summary>
        /// <value>The version made with.</value>
        internal ushort VersionMadeWith
        {
            get { return _versionMadeWith; }
            set 
            {
                if (_versionMadeWith == value)
                {
                    return;
                }
                _versionMadeWith = value; 
            }
        }

        /// <summary>
        /// Gets or sets the version to extract.
        /// </summary>
        /// <value>The version to extract.</value>
        internal ushort VersionToExtract
        {
            get { return _versionToExtract; }
            set 
            {
                if (_versionToExtract == value)
                {
                    return;
                }
                _versionToExtract = value; 
            }
        }

        /// <summary>
        /// Gets or sets the general purpose bit.
        /// </summary>
        /// <value>The general purpose bit.</value>
        internal ushort GeneralPurposeBit
        {
            get { return _generalPurposeBit; }
            set 
            {
                if (_generalPurposeBit == value)
                {
                    return;
                }
                _generalPurposeBit = value; 
            }
        }

        /// <summary>
        /// Gets or sets the compression method.
        /// </summary>
        /// <value>The compression method.</value>
        internal ushort CompressionMethod
        {
            get { return _compressionMethod; }
            set 
            {
                if (_compressionMethod == value)
                {
                    return;
                }
                _compressionMethod = value; 
            }
        }

        /// <summary>
        /// Gets or sets the last mod time.
        /// </summary>
        /// <value>The last mod time.</value>
        internal ushort LastModTime
        {
            get { return _lastModTime; }
            set 
            {
                if (_lastModTime == value)
                {
                    return;
                }
                _lastModTime = value; 
            }
        }

        /// <summary>
        /// Gets or sets the last mod date.
        /// </summary>
        /// <value>The last mod date.</value>
        internal ushort LastModDate
        {
            get { return _lastModDate; }
            set 
            {
                if (_lastModDate == value)
                {
                    return;
                }
                _lastModDate = value; 
            }
        }

        /// <summary>
        /// Gets or sets the crc32.
        /// </summary>
        /// <value>The crc32.</value>
        internal uint Crc32
        {
            get { return _crc32; }
            set 
            {
                if (_crc32 == value)
                {
                    return;
                }
                _crc32 = value; 
            }
        }

        /// <summary>
        /// Gets or sets the compressed size.
        /// </summary>
        /// <value>The compressed size.</value>
        internal uint CompressedSize
        {
            get { return _compressedSize; }
            set 
            {
                if (_compressedSize == value)
                {
                    return;
                }
                _compressedSize = value; 
            }
        }

        /// <summary>
        /// Gets or sets the size of the uncompressed.
        /// </summary>
        /// <value>The size of the uncompressed.</value>
        internal uint UncompressedSize
        {
            get { return _uncompressedSize; }
            set 
            {
                if (_uncompressedSize == value)
                {
                    return;
                }
                _uncompressedSize = value; 
            }
        }
        
        /// <summary>
        /// Gets or sets the length of the extra.
        /// </summary>
        /// <value>The length of the extra.</value>
        internal ushort ExtraLength
        {
            get { return _extraLength; }
            set 
            {
                if (_extraLength == value)
                {
                    return;
                }
                _extraLength = value; 
            }
        }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        internal string FileName
        {
            get { return _fileName; }
            set 
            {
                if (String.Compare(_fileName, value, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return;
                }
                _fileName = value; 
            }
        }

        /// <summary>
        /// Gets the disk number start.
        /// </summary>
        /// <value>The disk number start.</value>
        public ushort DiskNumberStart
        {
            // Read-only. Written headers keep 0 unless the header was read from an archive.
            get { return _diskNumberStart; }
        }

        /// <summary>
        /// Gets the internal file attributes.
        /// </summary>
        /// <value>The internal file attributes.</value>
        public ushort InternalFileAttributes
        {
            get { return _internalFileAttributes; }
        }

        /// <summary>
        /// Gets the external file attributes.
        /// </summary>
        /// <value>The external file attributes.</value>
        public uint ExternalFileAttributes
        {
            get { return _externalFileAttributes; }
        }

        /// <summary>
        /// Gets or sets the offset to local header.
        /// </summary>
        /// <value>The offset to local header.</value>
        public uint OffsetToLocalHeader
        {
            get { return _offsetToLocalHeader; }
            set 
            {
                if (_offsetToLocalHeader == value)
                {
                    return;
                }
                _offsetToLocalHeader = value; 
            }
        }

        #endregion Public properties
    }
}
