using System;

namespace MELREMEX.PdfMerge.Images
{
    /// <summary>
    /// Represents a PDF indirect object
    /// Indirect objects may be numbered so they can be refered from other parts of the document
    /// </summary>
    internal class PDFIndirectObject : PDFObject
    {
        private int objectNumber;
        private int generationNumber;
        private long writtenOffset;

        /// <summary>
        /// Gets the offset in the stream of the object definition
        /// </summary>
        public long WrittenOffset
        {
            get { return writtenOffset; }
        }

        /// <summary>
        /// Gets the object identifier
        /// </summary>
        public int ObjectNumber
        {
            get { return objectNumber; }
        }
        /// <summary>
        /// Gets the generation identifier
        /// </summary>
        public int GenerationNumber
        {
            get { return generationNumber; }
        }

        public override int GetHashCode()
        {
            // The hash is built from the text "object generation", for example 12 and 0 give "12
            // 0", so it matches Equals, which compares the same two numbers.
            int v = ObjectNumber;
            return (v.ToString() + ' ' + GenerationNumber.ToString()).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is PDFIndirectObject)) return false;

            // Identity is the object and generation number pair only; the inner object and the
            // offset are ignored.
            return ObjectNumber == ((PDFIndirectObject)obj).ObjectNumber && GenerationNumber == ((PDFIndirectObject)obj).GenerationNumber;
        }

        /// <summary>
        /// Initializes a empty (null object) as an indirect object with undefined numbering
        /// </summary>
        public PDFIndirectObject()
        {
            writtenOffset = 0;
            Data = null;
            objectNumber = 0;
            generationNumber = 0;
            this.PDFObjectType = PDFObjectType.IndirectObject;
        }

        /// <summary>
        /// Initializes a indirect PDF object with its identification numbers assigned
        /// </summary>
        /// <param name="ObjectNumber">The object identifier</param>
        /// <param name="GenerationNumber">The generation identifier</param>
        public PDFIndirectObject(int ObjectNumber, int GenerationNumber)
        {
            writtenOffset = 0;
            Data = null;
            objectNumber = ObjectNumber;
            generationNumber = GenerationNumber;
            this.PDFObjectType = PDFObjectType.IndirectObject;
        }

        /// <summary>
        /// Gets or sets current inner object of this indirect reference
        /// </summary>
        public PDFObject InnerPDFObject
        {
            get
            {
                return (PDFObject)Data;
            }
            set
            {
                // A null value throws here, because Parent is set on it before it is stored.
                value.Parent = this;
                value.Owner = Owner;
                Data = value;
            }
        }

        public override void LoadDataFrom(byte[] block, int Index, int Length)
        {
            // Indirect objects are not parsed from raw bytes; their content is set through
            // InnerPDFObject.
            throw new Exception("Invalid call");
        }
    }
}
