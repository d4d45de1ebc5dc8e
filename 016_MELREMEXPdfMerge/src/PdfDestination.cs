namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Where a bookmark leads: a page, shown whole ([page /Fit]).
    /// </summary>
    public sealed class PdfDestination
    {
        private PDFObject self;

        public PdfDestination(PdfPage Page)
        {
            PDFArray array = new PDFArray();
            array.Add(Page.PageObject);
            array.Add(DestinationDisplayType.Fit.ToString());
            self = array;
        }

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
