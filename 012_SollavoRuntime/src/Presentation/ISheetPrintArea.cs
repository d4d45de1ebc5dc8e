/*
 * Holds the page setup of one print area of a sheet, known by a string id: the cell range to
 * print, six margins, scale and page counts, paper, first page number, header and footer text and
 * print titles. It carries only settable values, with no behaviour of its own.
 */
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Page setup of one print area of a sheet.
    /// </summary>
    public interface ISheetPrintArea : IIdentifiable<string>
    {
        MatrixRange PrintArea { get; set; }

        Dimension LeftMargin { get; set; }

        Dimension RightMargin { get; set; }

        Dimension TopMargin { get; set; }

        Dimension BottomMargin { get; set; }

        Dimension HeaderMargin { get; set; }

        Dimension FooterMargin { get; set; }

        /// <summary>
        /// PrintAreaOptions is a flags enum, so several options can be combined in this one value.
        /// </summary>
        PrintAreaOptions Options { get; set; }

        string Title { get; set; }

        int PrintScale { get; set; }

        int PagesWide { get; set; }

        int PagesTall { get; set; }

        PaperSize PaperSize { get; set; }

        int FirstPageNumber { get; set; }

        string Header { get; set; }

        string Footer { get; set; }

        string PrintAreaLocal { get; set; }

        string PrintTitles { get; set; }

        string PrintTitlesLocal { get; set; }
    }
}
