using System;
using System.IO;
using Sollavo.Utilities.Archiver.Zip;

namespace Sollavo.Aldeno.ArchiveUtils.Zip
{
    /// <summary>
    /// Zip library private class. Represenst a zip file elements
    /// </summary>
    internal abstract class ZipElement
    {
        #region Public methods

        /// <summary>
        /// Signature that starts every zip element.
        /// </summary>
        public const ushort Signature = 0x4B50;

        #endregion Public methods

        #region Protected fields

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>The type of the element.</value>
        protected abstract ZipElementType ElementType { get; }

        #endregion Protected fields

        #region Private methods

        /// <summary>
        /// Reads the element type.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        protected static ZipElementType ReadElementType(BinaryReader reader)
        {
            // Every element starts with this 16-bit signature followed by a 16-bit type id, both
            // little-endian. This reads all 4 bytes.
            ushort signature = reader.ReadUInt16();
            if (signature != ZipElement.Signature)
            {
                // A wrong signature stops the read before the type id is taken.
                throw new ZipArchiveException("Zip archive signature is missing.");
            }
            ushort typeId = reader.ReadUInt16();
            // The raw id is cast without a range check. Callers must reject values with no
            // matching ZipElementType member.
            return (ZipElementType)typeId;
        }
        #endregion Private methods

        #region Internal methods

        /// <summary>
        /// Reads the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        internal static ZipElement Read(BinaryReader reader)
        {
            ZipElementType typeId = ReadElementType(reader);
            ZipElement result;
            switch (typeId)
            {
                case ZipElementType.LocalFileHeader:
                    result = new ZipLocalFileHeader();
                    break;
                case ZipElementType.FileHeader:
                    result = new ZipFileHeader();
                    break;
                case ZipElementType.EndOfCentralDirectory:
                    result = new ZipEndOfCentralDirectory();
                    break;
                default:
                    // Only the three known types are accepted. Any other id stops enumeration with
                    // an exception.
                    throw new ZipArchiveException("Unexpected zip archive element");
            }
            result.InternalRead(reader);
            return result;

        }

        /// <summary>
        /// Writes this instance.
        /// </summary>
        internal void Write(BinaryWriter writer)
        {
            // Mirrors ReadElementType: signature first, then type id, then the body. Reading
            // depends on this order.
            writer.Write(ZipElement.Signature);
            writer.Write((ushort)ElementType);
            InternalWrite(writer);
        }

        /// <summary>
        /// Determines whether [is kind of] [the specified element type].
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        /// <returns>
        /// 	<c>true</c> if [is kind of] [the specified element type]; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsKindOf(ZipElementType elementType)
        {
            // Exact match on the element type only, so it tells a central file header apart from a
            // local one.
            return (elementType == this.ElementType);
        }


        /// <summary>
        /// Internals the read.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected abstract void InternalRead(BinaryReader reader);

        /// <summary>
        /// Internals the write.
        /// </summary>
        protected abstract void InternalWrite(BinaryWriter writer);

        #endregion Internal methods
    }
}
