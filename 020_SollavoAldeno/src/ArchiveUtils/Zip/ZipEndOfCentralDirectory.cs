#region Using Directives

using System.IO;
using Sollavo.Utilities.Archiver.Zip;
using System.Diagnostics.CodeAnalysis;

#endregion Using Directives

namespace Sollavo.Aldeno.ArchiveUtils.Zip
{
    /// <summary>
    /// Represents the .ZIP file format 'Central Data Structure'
    /// </summary>
    /// <remarks>
    /// THIS IS THE .ZIP TYPE STUFF.
    /// </remarks>
    internal class ZipEndOfCentralDirectory : ZipElement
    {
        #region Private fields

        private ushort _diskNumber;

        private ushort _startDiskNumber;

        private ushort _totalEntryNumberOnDisk;

        private ushort _totalEntryNumber;

        private uint _directorySize;

        private uint _offsetOfDirectory;

        private ushort _commentLength;

        #endregion Private fields

        #region Protected fileds

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>The type of the element.</value>
        protected override ZipElementType ElementType
        {
            get { return ZipElementType.EndOfCentralDirectory; }
        }

        #endregion Protected fileds

        #region Protected methods
        /// <summary>
        /// Internals the read.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void InternalRead(BinaryReader reader)
        {
            // Fields are read in the on-disk order, which InternalWrite must keep. The body after
            // the 4-byte prefix is 2+2+2+2+4+4+2 = 18 bytes, so 22 in total.
            DiskNumber = reader.ReadUInt16();
            StartDiskNumber = reader.ReadUInt16();
            TotalEntryNumberOnDisk = reader.ReadUInt16();
            TotalEntryNumber = reader.ReadUInt16();
            DirectorySize = reader.ReadUInt32();
            OffsetOfDirectory = reader.ReadUInt32();
            // Only the comment length is read. Any comment bytes after the record are left in the
            // stream, which is harmless because callers seek away next.
            CommentLength = reader.ReadUInt16();
        }

        /// <summary>
        /// Internals the write.
        /// </summary>
        protected override void InternalWrite(BinaryWriter writer)
        {
            // Same order as InternalRead. Changing one without the other breaks reading archives
            // written by ArchiveBuilderZip.
            writer.Write(_diskNumber);
            writer.Write(_startDiskNumber);
            writer.Write(_totalEntryNumberOnDisk);
            writer.Write(_totalEntryNumber);
            writer.Write(_directorySize);
            writer.Write(_offsetOfDirectory);
            writer.Write(_commentLength);
        }
        #endregion Protected methods

        #region Internal methods

        /// <summary>
        /// Reads the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "result", Justification = "Dev Team treats function with POST semantic here.")]
        internal static new ZipEndOfCentralDirectory Read(BinaryReader reader)
        {
            // Checks the type before reading the body, so a reader placed on any other element
            // throws and never returns a half-read record. The reader must be positioned exactly
            // at the signature.
            ZipElementType typeId = ZipElement.ReadElementType(reader);
            // Unlike ZipElement.Read, this accepts only the end record, so the caller can rely on
            // getting this type back.
            if(typeId != ZipElementType.EndOfCentralDirectory)
            {
                throw new ZipArchiveException("Unexpected zip archive element.");
            }
            // A plain object with nothing to release, so the result needs no disposal.
            ZipEndOfCentralDirectory result = new ZipEndOfCentralDirectory();
            result.InternalRead(reader);
            return result;
        }
        #endregion Internal methods

        #region Public properties

        /// <summary>
        /// Gets or sets the disk number.
        /// </summary>
        /// <value>The disk number.</value>
        internal ushort DiskNumber
        {
            get { return _diskNumber; }
            set 
            {
                if (_diskNumber == value)
                {
                    return;
                }
                _diskNumber = value; 
            }
        }

        /// <summary>
        /// Gets or sets the start disk number.
        /// </summary>
        /// <value>The start disk number.</value>
        internal ushort StartDiskNumber
        {
            get { return _startDiskNumber; }
            set 
            {
                if (_startDiskNumber == value)
                {
                    return;
                }
                _startDiskNumber = value; 
            }
        }

        /// <summary>
        /// Gets or sets the total entry number on disk.
        /// </summary>
        /// <value>The total entry number on disk.</value>
        internal ushort TotalEntryNumberOnDisk
        {
            get { return _totalEntryNumberOnDisk; }
            set 
            {
                if (_totalEntryNumberOnDisk == value)
                {
                    return;
                }
                _totalEntryNumberOnDisk = value; 
            }
        }

        /// <summary>
        /// Gets or sets the total entry number.
        /// </summary>
        /// <value>The total entry number.</value>
        internal ushort TotalEntryNumber
        {
            get { return _totalEntryNumber; }
            set 
            {
                if (_totalEntryNumber == value)
                {
                    return;
                }
                _totalEntryNumber = value; 
            }
        }

        /// <summary>
        /// Gets or sets the size of the directory.
        /// </summary>
        /// <value>The size of the directory.</value>
        internal uint DirectorySize
        {
            get { return _directorySize; }
            set 
            {
                if (_directorySize == value)
                {
                    return;
                }
                _directorySize = value; 
            }
        }

        /// <summary>
        /// Gets or sets the offset of directory.
        /// </summary>
        /// <value>The offset of directory.</value>
        internal uint OffsetOfDirectory
        {
            get { return _offsetOfDirectory; }
            set 
            {
                if (_offsetOfDirectory == value)
                {
                    return;
                }
                _offsetOfDirectory = value; 
            }
        }

        /// <summary>
        /// Gets or sets the length of the comment.
        /// </summary>
        /// <value>The length of the comment.</value>
        internal ushort CommentLength
        {
            get { return _commentLength; }
            set 
            {
                if (_commentLength == value)
                {
                    return;
                }
                _commentLength = value; 
            }
        }
        #endregion Public properties
    }
}
