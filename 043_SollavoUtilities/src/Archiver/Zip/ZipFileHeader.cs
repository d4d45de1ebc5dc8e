/*
 * Holds one ZIP central directory file header and converts it between its binary field layout and
 * typed fields. InternalRead fills every field from a BinaryReader in the format's field order. It
 * starts at the version-made-with field, so the element type must already have been consumed.
 * InternalWrite emits the same fields in the same order from the properties. The file comment is
 * skipped on read and written as empty, so it does not survive a round trip. Most fields have
 * internal setters that store a value only when it differs, while disk start and both attribute
 * fields can only come from a read.
 */
using System;
using System.IO;
using System.Text;

namespace Sollavo.Utilities.Archiver.Zip
{

    internal class ZipFileHeader
        : ZipElement
    {

        #region Constructors

        public ZipFileHeader()
        {

        }
        #endregion

        #region Fields

        ushort _versionMadeWith;
        ushort _versionToExtract;
        ushort _generalPurposeBit;
        ushort _compressionMethod;
        ushort _lastModTime;
        ushort _lastModDate;
        uint _crc32;
        uint _compressedSize;
        uint _uncompressedSize;
        ushort _extraLength;
        ushort _diskNumberStart;
        ushort _internalFileAttributes;
        /// <summary>
        /// Default for headers built in code rather than read; there is no setter, so InternalWrite
        /// emits 0x20 unless InternalRead has replaced it.
        /// </summary>
        uint _externalFileAttributes = 0x20;
        uint _offestToLocalHeader;
        string _fileName;
        /// <summary>
        /// Raw extra-field bytes; stays null when the read extra length is zero or when the header
        /// was built in code.
        /// </summary>
        byte[] _extraData;

        #endregion


        #region Overrides

        protected override void InternalRead(BinaryReader reader)
        {
            _versionMadeWith = reader.ReadUInt16();
            _versionToExtract = reader.ReadUInt16();
            _generalPurposeBit = reader.ReadUInt16();
            _compressionMethod = reader.ReadUInt16();
            _lastModTime = reader.ReadUInt16();
            _lastModDate = reader.ReadUInt16();
            _crc32 = reader.ReadUInt32();
            _compressedSize = reader.ReadUInt32();
            _uncompressedSize = reader.ReadUInt32();
            // The name and comment lengths are kept only as locals: the name length is rebuilt
            // from FileName on write, and the comment length only sizes the skip below.
            ushort fileNameLength = reader.ReadUInt16();
            _extraLength = reader.ReadUInt16();
            ushort fileCommentLength = reader.ReadUInt16();
            _diskNumberStart = reader.ReadUInt16();
            _internalFileAttributes = reader.ReadUInt16();
            _externalFileAttributes = reader.ReadUInt32();
            _offestToLocalHeader = reader.ReadUInt32();
            byte[] fileNameData = reader.ReadBytes(fileNameLength);
            // Decoded as ASCII, so any byte above 0x7F becomes '?' and the name may not match the
            // stored bytes.
            _fileName = System.Text.Encoding.ASCII.GetString(fileNameData, 0, fileNameData.Length);
            if (_extraLength > 0)
            {
                _extraData = new byte[_extraLength];
                reader.Read(_extraData, 0, _extraLength);
            }
            // Consumes the file comment so the reader ends at the next record; the text itself is
            // discarded.
            reader.ReadBytes(fileCommentLength);
        }

        protected override void InternalWrite(BinaryWriter writer)
        {

            // The fixed part is 42 bytes: six ushorts, three uints, five ushorts and two uints. A
            // header named "docs/a.txt" with no extra data therefore makes InternalWrite emit 52
            // bytes.
            writer.Write(this.VersionMadeWith);
            writer.Write(this.VersionToExtract);
            writer.Write(this.GeneralPurposeBit);
            writer.Write(this.CompressionMethod);
            writer.Write(this.LastModTime);
            writer.Write(this.LastModDate);

            // write crc32, compressedSize, uncompressedSize
            writer.Write(this.Crc32);
            writer.Write(this.CompressedSize);
            writer.Write(this.UncompressedSize);
            // Uses the character count as the name length. The ASCII encoding below gives one byte
            // per character, with non-ASCII characters becoming '?', so the count matches the
            // bytes written. FileName must be non-null here.
            writer.Write((ushort)this.FileName.Length);
            writer.Write(this.ExtraLength);
            // The comment length is always zero and no comment bytes follow.
            writer.Write((ushort)0);
            writer.Write(this.DiskNumberStart);
            writer.Write(this.InternalFileAttributes);
            writer.Write(this.ExternalFileAttributes);
            writer.Write(this.OffsetToLocalHeader);

            byte[] fileName = new ASCIIEncoding().GetBytes(this.FileName);
            writer.Write(fileName);
            // When no extra bytes were read, ExtraLength zero bytes are written so the output
            // still matches the declared extra length.
            if (this.ExtraLength > 0)
                writer.Write(this._extraData ?? new byte[this.ExtraLength], 0, this.ExtraLength);

        }


        #endregion

        #region Properties

        #region VersionMadeWith

        internal ushort VersionMadeWith
        {
            get { return this._versionMadeWith; }
            set
            {
                if (this._versionMadeWith == value)
                    return;
                this._versionMadeWith = value;
            }
        }
        #endregion

        #region VersionToExtract

        internal ushort VersionToExtract
        {
            get { return this._versionToExtract; }
            set
            {
                if (this._versionToExtract == value)
                    return;
                this._versionToExtract = value;
            }
        }
        #endregion

        #region GeneralPurposeBit

        internal ushort GeneralPurposeBit
        {
            get { return this._generalPurposeBit; }
            set
            {
                if (this._generalPurposeBit == value)
                    return;
                this._generalPurposeBit = value;
            }
        }
        #endregion

        #region CompressionMethod

        internal ushort CompressionMethod
        {
            get { return this._compressionMethod; }
            set
            {
                if (this._compressionMethod == value)
                    return;
                this._compressionMethod = value;
            }
        }
        #endregion

        #region LastModTime

        internal ushort LastModTime
        {
            get { return this._lastModTime; }
            set
            {
                if (this._lastModTime == value)
                    return;
                this._lastModTime = value;
            }
        }
        #endregion

        #region LastModDate

        internal ushort LastModDate
        {
            get { return this._lastModDate; }
            set
            {
                if (this._lastModDate == value)
                    return;
                this._lastModDate = value;
            }
        }
        #endregion

        #region Crc32

        internal uint Crc32
        {
            get { return this._crc32; }
            set
            {
                if (this._crc32 == value)
                    return;
                this._crc32 = value;
            }
        }
        #endregion

        #region CompressedSize

        internal uint CompressedSize
        {
            get { return this._compressedSize; }
            set
            {
                if (this._compressedSize == value)
                    return;
                this._compressedSize = value;
            }
        }
        #endregion

        #region UncompressedSize

        internal uint UncompressedSize
        {
            get { return this._uncompressedSize; }
            set
            {
                if (this._uncompressedSize == value)
                    return;
                this._uncompressedSize = value;
            }
        }
        #endregion

        #region ExtraLength

        internal ushort ExtraLength
        {
            get { return this._extraLength; }
            set
            {
                if (this._extraLength == value)
                    return;
                this._extraLength = value;
            }
        }
        #endregion

        #region FileName

        internal string FileName
        {
            get { return this._fileName; }
            set
            {
                // Case-insensitive current-culture compare: assigning a name that differs only in
                // case, such as "A.TXT" over "a.txt", keeps the old spelling. Two nulls also
                // compare equal, so assigning null over null does nothing.
                if (String.Compare(_fileName, value, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return;
                this._fileName = value;
            }
        }
        #endregion

        /// <summary>
        /// This and InternalFileAttributes have no setter, so they are zero unless InternalRead
        /// filled them.
        /// </summary>
        public ushort DiskNumberStart
        {
            get { return this._diskNumberStart; }
        }

        public ushort InternalFileAttributes
        {
            get { return this._internalFileAttributes; }
        }

        public uint ExternalFileAttributes
        {
            get { return this._externalFileAttributes; }
        }

        #region OffsetToLocalHeader

        /// <summary>
        /// Read and written as a 32-bit unsigned value, so offsets of 4 GiB or more cannot be held
        /// here.
        /// </summary>
        public uint OffsetToLocalHeader
        {
            get { return this._offestToLocalHeader; }
            set
            {
                if (this._offestToLocalHeader == value)
                    return;

                this._offestToLocalHeader = value;
            }
        }
        #endregion

        protected override ZipElementType ElementType
        {
            get { return ZipElementType.FileHeader; }
        }

        #endregion

    }

}
