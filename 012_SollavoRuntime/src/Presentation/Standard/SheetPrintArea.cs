/*
 * Stores a sheet's print setup as freely settable properties: the range to print, margins, header
 * and footer text, scaling, page counts, paper size and page numbering. Only the identifier is
 * fixed at construction.
 */
namespace Sollavo.Runtime.Presentation.Standard
{
    using Sollavo.Core;
    using Sollavo.Core.Layout;
    using Sollavo.Core.Matrix;

    public class SheetPrintArea : ISheetPrintArea
    {
        /// <summary>
        /// The constructor sets this once, and Id exposes it. Unlike every other member, it cannot
        /// be reassigned.
        /// </summary>
        private readonly string _id;

        #region Constructor

        public SheetPrintArea(string id)
        {
            _id = id;
            // This is the only property set explicitly. Numeric properties such as PrintScale,
            // PagesWide and PagesTall start at 0, and strings start at null, until assigned.
            Options = PrintAreaOptions.None;
        }

        #endregion

        #region IPrintOptions Members
        public MatrixRange PrintArea { get; set; }
        public Dimension LeftMargin { get; set; }

        public Dimension RightMargin { get; set; }

        public Dimension TopMargin { get; set; }

        public Dimension BottomMargin { get; set; }

        public Dimension HeaderMargin { get; set; }

        public Dimension FooterMargin { get; set; }

        public PrintAreaOptions Options { get; set; }

        public string Title { get; set; }

        public int PrintScale { get; set; }

        public int PagesWide { get; set; }

        public int PagesTall { get; set; }
        public PaperSize PaperSize { get; set; }

        public int FirstPageNumber { get; set; }
        public int AutoPageNumber { get; set; }

        public string Header { get; set; }
        public string Footer { get; set; }
        /// <summary>
        /// These text forms are separate properties from the PrintArea range, and nothing here
        /// keeps them in step with it.
        /// </summary>
        public string PrintAreaLocal { get; set; }
        public string PrintTitles { get; set; }
        public string PrintTitlesLocal { get; set; }

        #endregion

        #region IIdentifiable Members

        public string Id
        {
            get { return _id; }
        }

        #endregion
    }
}
