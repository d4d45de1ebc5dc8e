/*
 * Represents the PDF null object. Saving writes the PDFConsts.NULL bytes, cloning returns a new
 * stateless instance, and disposal does nothing. Loading throws because a null has no body to
 * read.
 */
using System;
using System.IO;

namespace MELREMEX.PdfMerge
{
    class PDFNull : PDFObject
    {
        public PDFNull()
        {
        }

        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            throw new Exception("Not used for PDFNull");
        }

        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            stream.Write(PDFConsts.NULL, 0, PDFConsts.NULL.Length);
        }

        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            return new PDFNull();
        }

        internal override void Dispose()
        {
        }
    }
}
