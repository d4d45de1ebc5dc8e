/*
 * Wraps one SheetPrintAreaRecord as an ISheetPrintArea. Each getter returns the matching record
 * value unchanged, with no validation, conversion or default applied. Every setter throws
 * NotImplementedException, so the object is read-only, and any change has to be made in the record
 * that backs it. SheetPrintAreaRecordAdaptor builds these wrappers on each lookup or enumeration.
 * Nothing here caches instances, so two lookups of the same print area return two objects over the
 * same record.
 */
namespace Sollavo.Runtime.Presentation.Records
{
    using Sollavo.Core.Layout;
    using Sollavo.Core.Matrix;

    public class SheetPrintArea : ISheetPrintArea
    {
        /// <summary>
        /// The only state here. Every property reads from it.
        /// </summary>
        private readonly SheetPrintAreaRecord _record;

        public SheetPrintArea(SheetPrintAreaRecord record)
        {
            _record = record;
        }

        /// <summary>
        /// Id has no setter. The adaptor matches on this value without regard to case.
        /// </summary>
        public string Id => _record.Id;

        public MatrixRange PrintArea
        {
            get => _record.PrintArea;
            // This setter and every setter below throw NotImplementedException. A caller that
            // treats the print area as editable fails at the first assignment.
            set => throw new System.NotImplementedException();
        }

        public Dimension LeftMargin
        {
            get => _record.LeftMargin;
            set => throw new System.NotImplementedException();
        }

        public Dimension RightMargin
        {
            get => _record.RightMargin;
            set => throw new System.NotImplementedException();
        }

        public Dimension TopMargin
        {
            get => _record.TopMargin;
            set => throw new System.NotImplementedException();
        }

        public Dimension BottomMargin
        {
            get => _record.BottomMargin;
            set => throw new System.NotImplementedException();
        }

        public Dimension HeaderMargin
        {
            get => _record.HeaderMargin;
            set => throw new System.NotImplementedException();
        }

        public Dimension FooterMargin
        {
            get => _record.FooterMargin;
            set => throw new System.NotImplementedException();
        }

        public PrintAreaOptions Options
        {
            get => _record.Options;
            set => throw new System.NotImplementedException();
        }

        public string Title
        {
            get => _record.Title;
            set => throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returned exactly as the record stores it. This class does not check the range or relate
        /// it to PagesWide and PagesTall.
        /// </summary>
        public int PrintScale
        {
            get => _record.PrintScale;
            set => throw new System.NotImplementedException();
        }

        public int PagesWide
        {
            get => _record.PagesWide;
            set => throw new System.NotImplementedException();
        }

        public int PagesTall
        {
            get => _record.PagesTall;
            set => throw new System.NotImplementedException();
        }

        public PaperSize PaperSize
        {
            get => _record.PaperSize;
            set => throw new System.NotImplementedException();
        }

        public int FirstPageNumber
        {
            get => _record.FirstPageNumber;
            set => throw new System.NotImplementedException();
        }

        public string Header
        {
            get => _record.Header;
            set => throw new System.NotImplementedException();
        }

        public string Footer
        {
            get => _record.Footer;
            set => throw new System.NotImplementedException();
        }
        
        /// <summary>
        /// The local-form strings below come straight from the record, like the others, and are not
        /// computed from PrintArea.
        /// </summary>
        public string PrintAreaLocal
        {
            get => _record.PrintAreaLocal;
            set => throw new System.NotImplementedException();
        }

        public string PrintTitles
        {
            get => _record.PrintTitles;
            set => throw new System.NotImplementedException();
        }

        public string PrintTitlesLocal
        {
            get => _record.PrintTitlesLocal;
            set => throw new System.NotImplementedException();
        }
    }
}
