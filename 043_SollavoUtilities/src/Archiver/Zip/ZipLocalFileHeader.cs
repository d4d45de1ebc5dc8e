/*
 * Holds one ZIP local file header, the record that precedes an entry's data, and converts it
 * between bytes and typed fields. The static Read checks the element type and then calls
 * InternalRead, which fills the fields in the format's order up to and including the extra field.
 * InternalWrite emits the same layout from the properties. Compared with the central directory
 * header, it carries no version-made-with, comment, disk or attribute fields. Internal setters
 * store a value only when it differs.
 */
using System;
using System.IO;
using System.Text;

namespace Sollavo.Utilities.Archiver.Zip
{

    internal class ZipLocalFileHeader
        : ZipElement
    {

        #region Constructors

        public ZipLocalFileHeader()
        {
        }
        #endregion

        #region Fields

        ushort _versionToExtract;
        ushort _generalPurposeBit;
        ushort _compressionMethod;
        ushort _lastModTime;
        ushort _lastModDate;
        uint _crc32;
        uint _compressedSize;
        uint _uncompressedSize;
        ushort _extraLength;
        string _fileName;
        /// <summary>
        /// Raw extra-field bytes; null when the read extra length is zero or when the header was
        /// built in code.
        /// </summary>
        byte[] _extraData;
        #endregion

        protected override void InternalRead(BinaryReader reader)
        {
            _versionToExtract = reader.ReadUInt16();
            _generalPurposeBit = reader.ReadUInt16();
            _compressionMethod = reader.ReadUInt16();
            _lastModTime = reader.ReadUInt16();
            _lastModDate = reader.ReadUInt16();
            _crc32 = reader.ReadUInt32();
            _compressedSize = reader.ReadUInt32();
            _uncompressedSize = reader.ReadUInt32();
            // Kept only as a local: on write the length is taken from the current file name.
            ushort fileNameLength = reader.ReadUInt16();
            _extraLength = reader.ReadUInt16();

            byte[] fileNameData = reader.ReadBytes(fileNameLength);


            // ASCII decoding turns any byte above 0x7F into '?'.
            _fileName = System.Text.Encoding.ASCII.GetString(fileNameData, 0, fileNameData.Length);
            // After this block the reader sits just past the extra field, where the entry's data
            // starts; this record has no comment field to skip.
            if (_extraLength > 0)
            {
                _extraData = new byte[_extraLength];
                reader.Read(_extraData, 0, _extraLength);
            }

        }

        protected override void InternalWrite(BinaryWriter writer)
        {

            // The fixed part is 26 bytes (five ushorts, three uints and two ushorts), so
            // "docs/a.txt" without extra data writes 36 bytes.
            writer.Write(this.VersionToExtract);
            writer.Write(this.GeneralPurposeBit);
            writer.Write(this.CompressionMethod);
            writer.Write(this.LastModTime);
            writer.Write(this.LastModDate);

            // write crc32, compressedSize, uncompressedSize
            writer.Write(this.Crc32);
            writer.Write(this.CompressedSize);
            writer.Write(this.UncompressedSize);
            // Reads the backing field directly, so _fileName must be non-null. The character count
            // matches the ASCII bytes written below because each character encodes to one byte.
            writer.Write((ushort)_fileName.Length);
            writer.Write(this.ExtraLength);

            byte[] fileName = new ASCIIEncoding().GetBytes(this.FileName);
            writer.Write(fileName);
            // Writes the whole _extraData array when it is present, otherwise ExtraLength zero
            // bytes so the output matches the declared length.
            if (this.ExtraLength > 0)
                writer.Write(_extraData ?? new byte[this.ExtraLength]);

        }

        /// <summary>
        /// Factory for parsing: the element type must be next in the stream. Anything other than
        /// LocalFileHeader raises ZipArchiveException before any header field is read.
        /// </summary>
        internal static ZipLocalFileHeader Read(BinaryReader reader)
        {
            if (ZipElement.ReadElementType(reader) != ZipElementType.LocalFileHeader)
                throw new ZipArchiveException("Unexpected zip archive element.");

            ZipLocalFileHeader local = new ZipLocalFileHeader();
            local.InternalRead(reader);


            return local;

        }



        #region Properties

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
                // Case-insensitive current-culture compare, so a rename that only changes letter
                // case is ignored and the old spelling stays.
                if (String.Compare(_fileName, value, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return;
                this._fileName = value;
            }
        }
        #endregion

        protected override ZipElementType ElementType
        {
            get { return ZipElementType.LocalFileHeader; }
        }

        #endregion

    }

}
