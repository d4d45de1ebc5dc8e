namespace MELREMEX.PdfMerge.Images
{
    /// <summary>
    /// Internal type used to write PDF indirect objects
    /// </summary>
    /// 
    /// 
    internal class PdfWriterIndirectObject
    {

        private PdfImageWriter OwnerDocument;


        // used in building reference objects
        internal long WrittenOffset;
        /// <summary>
        /// This object's numeric ID
        /// </summary>
        internal int ID;



        ///-------------------------------------------------------------------
        /// <summary>
        /// Constructs a new PdfIndirectObject. 
        /// </summary>
        /// 
        /// <param name="pdfDoc">
        /// The PdfWriter to write to
        /// </param>
        /// 
        internal PdfWriterIndirectObject(PdfImageWriter pdfDoc)
        {
            OwnerDocument = pdfDoc;
            // -1 means the head has not been written yet.
            WrittenOffset = -1;
            // Object number 0 is reserved in PDF, so a real ID must be set before WriteHead or
            // WriteRef.
            ID = 0;
        }//ctor
        ///-------------------------------------------------------------------
        ~PdfWriterIndirectObject()
        {
        }//method



        ///-------------------------------------------------------------------
        /// <summary>
        /// Writes the head of a PDF indirect object, and saves the fact 
        /// that this object has been written.
        /// </summary>
        internal void WriteHead()
        {
            // Capture the offset before writing the ID so it points at the first byte of "N 0
            // obj", which is the position a PDF cross-reference entry must give.
            WrittenOffset = OwnerDocument.GetFilePosition();

            OwnerDocument.Write(ID);
            OwnerDocument.Write(" 0 obj\n");
        }//method
        ///-------------------------------------------------------------------


        
        ///-------------------------------------------------------------------
        /// <summary>
        /// Writes the tail of a PDF indirect object.
        /// </summary>
        internal void WriteTail()
        {
            // The leading newline keeps endobj on its own line even when the body ends mid-line.
            OwnerDocument.Write("\nendobj\n");
        }//method
        ///-------------------------------------------------------------------



        ///-------------------------------------------------------------------
        /// <summary>
        /// Writes a reference def (with no CR/LFs) to this object.
        /// </summary>
        internal void WriteRef()
        {
            OwnerDocument.Write(ID);
            // The trailing space separates the reference from whatever token is written next.
            OwnerDocument.Write(" 0 R ");
        }//method
        ///-------------------------------------------------------------------
    }//class
}//ns
