/*
 * Holds a PDF boolean that is written as the bytes of PDFConsts.TRUE or PDFConsts.FALSE and cannot
 * be loaded from a stream.
 */
using System.IO;

namespace MELREMEX.PdfMerge
{
    internal class PDFBoolean : PDFObject
    {
        public override string ToString()
        {
            return Value.ToString();
        }

        public PDFBoolean()
        {
        }

        public PDFBoolean(bool Value)
        {
            this.Value = Value;
        }

        public bool Value { get; set; }

        #region PDFObject Members

        /// <summary>
        /// Every call throws, so a PDFBoolean has to be built through one of the constructors.
        /// </summary>
        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            throw new System.Exception("Not used for bool objects");
        }

        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            if (Value)
                stream.Write(PDFConsts.TRUE, 0, PDFConsts.TRUE.Length);
            else
                stream.Write(PDFConsts.FALSE, 0, PDFConsts.FALSE.Length);
        }

        /// <summary>
        /// Returns this same instance instead of a copy, so a later change to Value shows under
        /// both owners.
        /// </summary>
        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            return this;
        }

        internal override void Dispose()
        {
        }

        #endregion
    }
}
