/*
 * Holds print settings for one area of a sheet: the cell range, six margins, option flags,
 * scaling, page counts, paper size, starting page number, and strings for id, title, header,
 * footer and print ranges. Each of the twenty fields is serialized in a fixed order: strings as
 * length-prefixed text, Dimensions through the Dimension overloads, and ints and enums as 7-bit
 * encoded numbers. Read must stay in lockstep with Write, because inserting a field in only one
 * method shifts every later field and corrupts the rest of the sheet's data.
 */
using System.IO;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct SheetPrintAreaRecord : IRecordReader, IRecordWriter
    {

        public void Read(BinaryReader reader)
        {
            this.Id = reader.ReadString();
            this.PrintArea = reader.ReadMatrixRange();
            // The six margins are read left, right, top, bottom, header, footer; Write uses the
            // same order.
            this.LeftMargin = reader.ReadDimension();
            this.RightMargin = reader.ReadDimension();
            this.TopMargin = reader.ReadDimension();
            this.BottomMargin = reader.ReadDimension();
            this.HeaderMargin = reader.ReadDimension();
            this.FooterMargin = reader.ReadDimension();
            // Options and PaperSize are enums sent as ints and cast back unchecked, so unknown
            // numbers load as raw values.
            this.Options = (PrintAreaOptions)reader.Read7BitEncodedInt();
            this.Title = reader.ReadString();
            // Scale and page counts use 7-bit encoding; a negative value costs five bytes but
            // still round-trips.
            this.PrintScale = reader.Read7BitEncodedInt();
            this.PagesWide = reader.Read7BitEncodedInt();
            this.PagesTall = reader.Read7BitEncodedInt();
            this.PaperSize = (PaperSize)reader.Read7BitEncodedInt();
            this.FirstPageNumber = reader.Read7BitEncodedInt();
            this.Header = reader.ReadString();
            this.Footer = reader.ReadString();
            this.PrintAreaLocal = reader.ReadString();
            this.PrintTitles = reader.ReadString();
            this.PrintTitlesLocal = reader.ReadString();
        }

        public void Write(BinaryWriter writer)
        {
            // Each of the six string fields gets the same null check because BinaryWriter.Write
            // throws on null; nulls therefore read back as empty strings.
            if (this.Id == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Id);
            }
            writer.Write(this.PrintArea);
            writer.Write(this.LeftMargin);
            writer.Write(this.RightMargin);
            writer.Write(this.TopMargin);
            writer.Write(this.BottomMargin);
            writer.Write(this.HeaderMargin);
            writer.Write(this.FooterMargin);
            writer.Write7BitEncodedInt((int)this.Options);
            if (this.Title == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Title);
            }
            writer.Write7BitEncodedInt(this.PrintScale);
            writer.Write7BitEncodedInt(this.PagesWide);
            writer.Write7BitEncodedInt(this.PagesTall);
            writer.Write7BitEncodedInt((int)this.PaperSize);
            writer.Write7BitEncodedInt(this.FirstPageNumber);
            if (this.Header == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Header);
            }
            if (this.Footer == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Footer);
            }
            if (this.PrintAreaLocal == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.PrintAreaLocal);
            }
            if (this.PrintTitles == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.PrintTitles);
            }
            if (this.PrintTitlesLocal == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.PrintTitlesLocal);
            }
        }

        public string Id;
        public Sollavo.Core.Matrix.MatrixRange PrintArea;
        public Dimension LeftMargin;
        public Dimension RightMargin;
        public Dimension TopMargin;
        public Dimension BottomMargin;
        public Dimension HeaderMargin;
        public Dimension FooterMargin;
        public PrintAreaOptions Options;
        public string Title;
        public int PrintScale;
        public int PagesWide;
        public int PagesTall;
        public PaperSize PaperSize;
        public int FirstPageNumber;
        public string Header;
        public string Footer;
        public string PrintAreaLocal;
        public string PrintTitles;
        public string PrintTitlesLocal;
    }
}
