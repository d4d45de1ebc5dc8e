namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Where a bookmark leads: a page, shown whole ([page /Fit]).
    /// </summary>
    public sealed class PdfDestination
    {
        private PDFObject self;

        private PdfDestination(PDFObject Source)
        {
            self = Source;
        }

        public static explicit operator PDFObject(PdfDestination Source)
        {
            return Source == null ? null : Source.self;
        }

        public static explicit operator PdfDestination(PDFObject Source)
        {
            return Source == null ? null : new PdfDestination(Source);
        }
    }
}
