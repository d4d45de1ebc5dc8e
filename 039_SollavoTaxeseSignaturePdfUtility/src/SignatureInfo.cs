/*
 * Describes one signature field located by line and column on a text grid, and converts that grid
 * position into a PDF rectangle.
 */
namespace Sollavo.Taxes.eSignature.PdfUtility
{
    using System.Drawing;
    using System.Xml.Serialization;
    using Properties;

    public class SignatureInfo
    {
        public string SignatureName { get; set; }

        [XmlElement("SignatureType")]
        public string SignatureType { get; set; }

        [XmlElement("Line")]
        public double Line { get; set; }

        [XmlElement("Column")]
        public double Column { get; set; }

        [XmlElement("FormName")]
        public string FormName { get; set; }

        [XmlElement("FormCopy")]
        public int FormCopy { get; set; }

        [XmlElement("EntryName")]
        public string EntryName { get; set; }

        public int PageIndex { get; set; }

        internal bool PageFound { get; set; }

        public RectangleF GetSignatureRectangle(double pageWidth, double pageHeight)
        {
            var columnsOnPage = Settings.Default.ColumnsOnPage;
            var linesOnPage = Settings.Default.LinesOnPage;

            var signatureWidthInColumns = Settings.Default.SignatureWidthInColumns;

            var lineHeight = pageHeight/linesOnPage;

            var columnWidth = (pageWidth - (72 - 5.76))/columnsOnPage;

            var left = (columnWidth*(Column - 1)) + (0.4*72);
            // Bottom is measured up from the foot of the page, so a larger Line moves the box
            // down.
            var bottom = pageHeight - ((Line + 1)*lineHeight);

            return new RectangleF((float) left, (float) bottom,
                                  (float) (signatureWidthInColumns*columnWidth), (float) lineHeight);
        }
    }
}
