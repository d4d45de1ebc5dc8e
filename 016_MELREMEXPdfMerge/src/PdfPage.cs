namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// A page of the document: its indirect object and the page dictionary inside it.
    /// </summary>
    public sealed class PdfPage
    {
        /// <summary>
        /// Creates a new empty US Letter page under the given Pages node.
        /// </summary>
        internal PdfPage(PdfDocument Owner, PDFIndirectObject ParentPages)
        {
            PageObject = Owner.CreateNewUniqueIndirectObject();
            PDFDictionary page = new PDFDictionary();
            PageObject.InnerPDFObject = page;
            page["Type"] = "Page";
            page["Parent"] = ParentPages;
            page["MediaBox"] = new PdfRectangle(0, 0, 612, 792);
            page["Resources"] = new PDFDictionary();
        }

        internal PdfPage(PDFIndirectObject PageObject)
        {
            this.PageObject = PageObject;
        }

        internal PDFIndirectObject PageObject { get; private set; }

        internal PDFDictionary PageDictionary
        {
            get { return PageObject.InnerPDFObject as PDFDictionary; }
        }

        /// <summary>
        /// The page's size, inherited from the Pages nodes above it when the page has none.
        /// </summary>
        public PdfRectangle MediaBox
        {
            get { return (PdfRectangle)GetInheritablePageObject(PageDictionary, "MediaBox"); }
        }

        /// <summary>
        /// The entry of the page, else of the nearest Pages node above it that has it; null when
        /// none has it.
        /// </summary>
        internal static PDFObject GetInheritablePageObject(PDFDictionary Page, string Name)
        {
            while (Page != null)
            {
                PDFObject value = Page[Name];
                if (value != null)
                    return value;
                Page = PDFUtils.SolveIndirection(Page["Parent"]) as PDFDictionary;
            }
            return null;
        }
    }
}
