namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// A form XObject: a stream of drawing that an annotation shows as its appearance.
    /// </summary>
    public sealed class PdfForm
    {
        private PDFIndirectObject self;

        public PdfForm(PdfDocument OwnerDocument, PdfRectangle BoundingBox)
        {
            self = OwnerDocument.CreateNewUniqueIndirectObject();
            PDFStream stream = new PDFStream(OwnerDocument);
            self.InnerPDFObject = stream;
            stream.Properties["Type"] = "XObject";
            stream.Properties["Subtype"] = "Form";
            stream.Properties["BBox"] = BoundingBox;
        }

        private PdfForm(PDFIndirectObject Source)
        {
            self = Source;
        }

        public static implicit operator PDFObject(PdfForm Source)
        {
            return Source == null ? null : Source.self;
        }

        /// <summary>
        /// Null unless the object is an indirect object holding a stream.
        /// </summary>
        public static explicit operator PdfForm(PDFObject Source)
        {
            PDFIndirectObject indirect = Source as PDFIndirectObject;
            if (indirect == null || !(indirect.InnerPDFObject is PDFStream)) return null;

            return new PdfForm(indirect);
        }
    }
}
