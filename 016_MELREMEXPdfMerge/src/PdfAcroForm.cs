namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// The document's interactive form (the catalog's AcroForm): its fields, each shown on a page
    /// by a widget annotation.
    /// </summary>
    public sealed class PdfAcroForm
    {
        private PdfDocument owner;
        private PDFDictionary selfInner;

        /// <summary>
        /// Enters a new empty form in the document's catalog, in place of any form it had.
        /// </summary>
        public PdfAcroForm(PdfDocument OwnerDocument)
        {
            this.owner = OwnerDocument;
            PDFIndirectObject self = this.owner.CreateNewUniqueIndirectObject();
            this.selfInner = new PDFDictionary();
            self.InnerPDFObject = this.selfInner;
            this.selfInner["Fields"] = new PDFArray();
            this.owner.Catalog["AcroForm"] = self;
        }

        /// <summary>
        /// Adds an empty signature field of the given name, shown on the page inside the
        /// rectangle, for a signer to sign.
        /// </summary>
        public void AddSignature(string Name, PdfPage Page, PdfRectangle Bounds)
        {
            PDFIndirectObject field = this.owner.CreateNewUniqueIndirectObject();
            PDFDictionary fieldInner = new PDFDictionary();
            field.InnerPDFObject = fieldInner;
            fieldInner["Type"] = "Annot";
            fieldInner["Subtype"] = "Widget";
            fieldInner["FT"] = "Sig";
            fieldInner["T"] = new PDFString(Name);
            fieldInner["Rect"] = Bounds;
            // Printable (4), so the field shows when the page is printed.
            fieldInner["F"] = 4;
            fieldInner["P"] = Page.PageObject;

            PDFArray annotsArray = PDFUtils.SolveIndirection(Page.PageDictionary["Annots"]) as PDFArray;
            if (null == annotsArray)
            {
                annotsArray = new PDFArray();
                Page.PageDictionary["Annots"] = annotsArray;
            }
            annotsArray.Add(field);

            (this.selfInner["Fields"] as PDFArray).Add(field);
        }
    }
}
