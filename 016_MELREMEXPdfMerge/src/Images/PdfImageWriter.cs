/*
 * Writes a PDF in which each page shows one bitmap, sending text and binary data through a single
 * StreamWriter over a FileStream. BeginDoc must come first: it writes the header, the Info and
 * Catalog objects, and reserves the Pages object ID so later objects can refer to it. Each
 * AddPage, also reached through AppendImagesFromPDF, appends a page object, a content stream and
 * an image XObject. EndDoc must come last: it writes the Pages object, the cross-reference table
 * built from every allocated object's recorded offset, and the trailer.
 */
using System.Globalization;
using System.IO;
using MELREMEX.PdfMerge.Filters;
using MELREMEX.PdfMerge;
using System.Drawing.Imaging;
using System.Drawing;
using System;

namespace MELREMEX.PdfMerge.Images
{
    /// <summary>
    /// A class to generate PDF out of given set of images
    /// </summary>
    public class PdfImageWriter
    {
        /// <summary>
        /// Every object allocated so far, in ID order: index i holds ID i + 1, so EndDoc can write
        /// xref entries by walking this list.
        /// </summary>
        System.Collections.Generic.List<PdfWriterIndirectObject> IndirectObjects;

        /// <summary>
        /// Page objects in the order added; EndDoc lists them as /Kids, so this order is the page
        /// order.
        /// </summary>
        System.Collections.Generic.List<PdfWriterIndirectObject> Pages;

        /// <summary>
        /// Null until BeginDoc opens the file; every Write overload goes through it, so AddPage and
        /// EndDoc need a prior BeginDoc.
        /// </summary>
        StreamWriter fbw;

        string FileName;
        /// <summary>
        /// Gets or sets the quality of compression
        /// between 9 for max compression and 0 for no compression
        /// </summary>
        public int CompressionLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Instantiates default instance of PdfImageWriter
        /// </summary>
        public PdfImageWriter()
        {
            IndirectObjects = new System.Collections.Generic.List<PdfWriterIndirectObject>();
            Pages = new System.Collections.Generic.List<PdfWriterIndirectObject>();
            fbw = null;
            FileName = null;
            this.CompressionLevel = 5;
        }
        /// <summary>
        /// Creates new PDF document and prepares to write images to it
        /// If document already exists, all of its contents will be replaced
        /// </summary>
        /// <param name="FileName">Name of output PDF file</param>
        public void BeginDoc(string FileName)
        {
            this.FileName = FileName;
            fbw = new StreamWriter(new FileStream(FileName, FileMode.Create));
            Write("%PDF-1.5\n");

            // Info is allocated first and so gets ID 1, then Pages gets 2 and the Catalog 3.
            iInfo = AddPdfIndirectObject();
            iInfo.WriteHead();
            Write("<<\n/Producer (MELREMEX PDF Writer Engine Version 1.0b - Date: 2007.05.01)\n>>");
            iInfo.WriteTail();

            // Pages only gets an ID here; its body is written in EndDoc once the page list is
            // complete, while the Catalog and every page need its reference before then.
            iPages = AddPdfIndirectObject();

            iRoot = AddPdfIndirectObject();
            iRoot.WriteHead();
            Write("<<\n/Type /Catalog\n/Pages ");
            iPages.WriteRef();
            Write(">>");
            iRoot.WriteTail();
        }

        PdfWriterIndirectObject iInfo;
        PdfWriterIndirectObject iRoot;
        /// <summary>
        /// Writes one xref entry: for a used object, a ten-digit offset, generation 00000 and n;
        /// when pio is null, the fixed free entry for object 0. The CR LF ending keeps each entry
        /// at the 20 bytes the format requires, e.g. offset 1234 gives 0000001234 00000 n.
        /// </summary>
        private void WriteXref(PdfWriterIndirectObject pio)
        {
            if (pio != null)
            {
                Write(pio.WrittenOffset.ToString("0000000000") + " 00000 n\r\n");
            }
            else
            {
                Write("0000000000 65535 f\r\n");
            }
        }

        PdfWriterIndirectObject iPages;

        /// <summary>
        /// Performs closing of writer and finishes PDF document
        /// without this file will remain garbled
        /// </summary>
        public void EndDoc()
        {
            iPages.WriteHead();
            Write("<<\n/Type /Pages\n/Count ");
            Write(Pages.Count);
            Write("\n/Kids [");
            foreach (PdfWriterIndirectObject pg in Pages)
            {
                pg.WriteRef();
            }
            Write("]\n>>");
            iPages.WriteTail();

            Write("\n");

            // GetFilePosition flushes first, so this is the true byte offset of the xref keyword
            // that startxref must point to.
            var posXref = GetFilePosition();

            Write("xref\n0 ");
            // The count includes object 0, so with 7 allocated objects the subsection header reads
            // 0 8.
            Write(IndirectObjects.Count + 1);
            Write("\r\n");

            WriteXref(null);

            foreach (PdfWriterIndirectObject pio in IndirectObjects)
            {
                WriteXref(pio);
            }

            Write("trailer\n<<\n/Info ");
            iInfo.WriteRef();
            Write("\n/Root ");
            iRoot.WriteRef();

            Write("\n>>\nstartxref\r\n");
            Write(posXref);
            Write("\r\n%%EOF");

            fbw.Close();

            fbw = null;
            this.FileName = null;
        }

        /// <summary>
        /// Creates new page in PDF document and saves given image there
        /// </summary>
        /// <param name="PageWidth">Page width in points (72 points = 1 inch)</param>
        /// <param name="PageHeight">Page height in points (72 points = 1 inch)</param>
        /// <param name="img">Image resource to write into page</param>
        public void AddPage(double PageWidth, double PageHeight, Bitmap img)
        {
            // Three IDs are allocated per page, in the order page, content, image; for the first
            // page of a new document they are 4, 5 and 6.
            PdfWriterIndirectObject iPage = AddPdfIndirectObject();
            Pages.Add(iPage);

            PdfWriterIndirectObject iCnt = AddPdfIndirectObject();
            PdfWriterIndirectObject iImg = AddPdfIndirectObject();

            iPage.WriteHead();
            Write("<<");
            Write("\n/Type /Page");
            Write("\n/Contents ");
            iCnt.WriteRef();
            Write("\n/Parent ");
            iPages.WriteRef();
            Write("\n/Resources <</XObject <</IMG ");
            iImg.WriteRef();
            Write(">> >>");
            Write("\n/MediaBox [0 0 ");
            Write(PageWidth);
            Write(" ");
            Write(PageHeight);
            Write("]");
            Write("\n>>");
            iPage.WriteTail();

            iCnt.WriteHead();
            Write("<</Length ");
            // The content stream is built in memory first so its exact byte length can be written
            // into /Length ahead of the data.
            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            // q saves the graphics state, cm scales the image's unit square to the whole page, Do
            // paints the IMG resource and Q restores; for a 612 by 792 page this gives 612 0 0 792
            // 0 0 cm.
            sw.Write("q\n");
            sw.Write(PageWidth.ToString(CultureInfo.InvariantCulture));
            sw.Write(" 0 0 ");
            sw.Write(PageHeight.ToString(CultureInfo.InvariantCulture));
            sw.Write(" 0 0 cm\n/IMG Do\nQ\n");
            sw.Flush();
            Write(ms.Length);

            Write(">>\nstream\n");
            ms.Position = 0;
            // Buffered text must reach the file before raw bytes go to BaseStream; otherwise the
            // dictionary would land after the stream data.
            fbw.Flush();
            ms.WriteTo(fbw.BaseStream);
            ms.Close();
            ms = null;
            Write("\nendstream\n");
            iCnt.WriteTail();

            iImg.WriteHead();
            Write("<<");
            Write("\n/Type /XObject");
            Write("\n/Subtype /Image");
            Write("\n/Width ");
            Write(img.Width);
            Write("\n/Height ");
            Write(img.Height);

            Write("\n/MelremexDpiX ");
            Write(img.HorizontalResolution);
            Write("\n/MelremexDpiY ");
            Write(img.VerticalResolution);

            // Non-JPEG bitmaps are deflated from raw pixels below, while JPEG bitmaps are re-saved
            // and embedded as DCTDecode in the else branch.
            if (img.RawFormat.Guid != ImageFormat.Jpeg.Guid)
            {
                Write("\n/Filter /FlateDecode");
                Write("\n/BitsPerComponent ");
                byte[] palette = null;
                int bpc = 1;
                int palSize = 1;

                PixelFormat pf = img.PixelFormat;
                // Indexed formats keep their bit depth, and palSize is the highest palette index
                // written as the Indexed hival, e.g. 15 for 4 bpp, meaning 16 entries. Every other
                // format is read as 24 bpp RGB with 8 bits per component.
                switch (pf)
                {
                    case PixelFormat.Format1bppIndexed:
                        bpc = 1;
                        palSize = 1;
                        break;
                    case PixelFormat.Format4bppIndexed:
                        bpc = 4;
                        palSize = 15;
                        break;
                    case PixelFormat.Format8bppIndexed:
                        bpc = 8;
                        palSize = 255;
                        break;
                    default:
                        bpc = 8;
                        pf = PixelFormat.Format24bppRgb;
                        break;

                }

                if (pf != PixelFormat.Format24bppRgb)
                {
                    ColorPalette cp = img.Palette;
                    // The lookup table holds palSize + 1 RGB triples, e.g. 256 * 3 = 768 bytes for
                    // 8 bpp; slots beyond the bitmap's palette entries stay zero.
                    palette = new byte[(palSize + 1) * 3];
                    
                    int q = 0;
                    foreach (Color c in cp.Entries)
                    {
                        palette[q] = c.R;
                        palette[q + 1] = c.G;
                        palette[q + 2] = c.B;
                        q += 3;
                    }
                }

                Write(bpc);

                if (palette != null)
                {
                    Write("\n/ColorSpace [/Indexed /DeviceRGB ");
                    Write(palSize);
                    Write(" <");
                    foreach (byte b in palette)
                    {
                        Write(b.ToString("X2"));
                    }
                    Write("> ]");
                }
                else
                {
                    Write("\n/ColorSpace /DeviceRGB");
                }

                BitmapData bd = img.LockBits(Rectangle.FromLTRB(0, 0, img.Width, img.Height), ImageLockMode.ReadWrite, pf);

                // Unpadded bytes per row: 10 pixels at 1 bpp give ceil(10 / 8) = 2; at 24 bpp bpc
                // is 8, giving 10, then times 3 = 30.
                int RowLength = (int)Math.Ceiling(((double)bd.Width * bpc) / 8);
                if (bd.PixelFormat == PixelFormat.Format24bppRgb)
                {
                    RowLength *= 3;
                }

                byte[] Row = new byte[RowLength];

                Write("\n/Length ");
                // Flushing makes BaseStream.Position exact. The ten spaces reserve room for the
                // compressed length, which is only known after deflating and is patched in below.
                fbw.Flush();
                long lenPos = fbw.BaseStream.Position;
                Write("".PadLeft(10, ' '));
                Write("\n/Length1 ");
                Write(bd.Height * RowLength);

                Write("\n>>\nstream\n");
                fbw.Flush();
                long strtPos = fbw.BaseStream.Position;
                {
                    CommonDeflater cd = new CommonDeflater(fbw.BaseStream, this.CompressionLevel);

                    for (int RowNum = 0; RowNum < bd.Height; RowNum++)
                    {
                        // Rows are addressed through Stride, which includes the row padding;
                        // copying only RowLength bytes drops that padding.
                        IntPtr ptrRow = new IntPtr(bd.Scan0.ToInt64() + (RowNum * bd.Stride));
                        System.Runtime.InteropServices.Marshal.Copy(ptrRow, Row, 0, Row.Length);
                        // Locked 24 bpp pixels are stored blue, green, red, so swapping the first
                        // and third byte of each triple gives the RGB order that DeviceRGB
                        // expects.
                        if (bd.PixelFormat == PixelFormat.Format24bppRgb)
                        {
                            for (int kolb = 0; kolb < Row.Length / 3; kolb++)
                            {
                                byte b = Row[kolb * 3];
                                Row[kolb * 3] = Row[kolb * 3 + 2];
                                Row[kolb * 3 + 2] = b;
                            }
                        }
                        cd.Write(Row, 0, RowLength);
                    }
                    cd.Finish();
                    cd = null;

                    long CurrPos = fbw.BaseStream.Position;

                    // Seek back to the reserved spaces, write the compressed byte count over them,
                    // flush, and return to the end. A count shorter than ten digits leaves
                    // trailing spaces, which PDF reads as whitespace.
                    fbw.BaseStream.Position = lenPos;

                    Write(CurrPos - strtPos);
                    fbw.Flush();
                    fbw.BaseStream.Position = CurrPos;
                }
                img.UnlockBits(bd);
                bd = null;
            }
            else
            {
                Write("\n/Filter /DCTDecode");
                Write("\n/BitsPerComponent 8");
                Write("\n/ColorSpace /DeviceRGB");
                ms = new MemoryStream();
                // The JPEG is encoded into memory first so its length is known before the stream
                // keyword.
                img.Save(ms, img.RawFormat);
                Write("\n/Length ");
                Write(ms.Length);
                Write("\n>>\nstream\n");
                fbw.Flush();
                ms.WriteTo(fbw.BaseStream);
                ms.Close();
                ms = null;
            }
            Write("\nendstream");
            iImg.WriteTail();
        }

        /// <summary>
        /// Adds images from another PDF document
        /// </summary>
        /// <param name="PdfFileName">Name of source PDF file to extract images from</param>
        public void AppendImagesFromPDF(string PdfFileName)
        {
            // The handler is attached before extraction so that each extracted image becomes a
            // page here; BeginDoc must already have run.
            PdfImageReader pir = new PdfImageReader();
            pir.LoadFromFile(PdfFileName);
            pir.OnImageExtracted += OnImageExtracted;
            pir.ExtractAllImages(null, null);
        }

        /// <summary>
        /// Page size equals pixel size, so each pixel spans one point; the bitmap is disposed once
        /// AddPage has written it.
        /// </summary>
        void OnImageExtracted(Bitmap img)
        {
            this.AddPage(img.Width, img.Height, img);
            img.Dispose();
            img = null;
        }


        /// <summary>
        /// IDs are 1-based and follow list order, which the xref loop in EndDoc relies on.
        /// </summary>
        internal PdfWriterIndirectObject AddPdfIndirectObject()
        {
            PdfWriterIndirectObject ret = new PdfWriterIndirectObject(this);
            ret.ID = IndirectObjects.Count + 1;
            IndirectObjects.Add(ret);

            return ret;
        }

        /// <summary>
        /// StreamWriter buffers text, so BaseStream.Position is only accurate after a flush.
        /// </summary>
        internal long GetFilePosition()
        {
            fbw.Flush();
            return fbw.BaseStream.Position;
        }

        internal void Write(string s)
        {
            fbw.Write(s);
        }
        internal void Write(long i)
        {
            fbw.Write(i.ToString(CultureInfo.InvariantCulture));
        }
        internal void Write(double d)
        {
            fbw.Write(d.ToString(CultureInfo.InvariantCulture));
        }
    }
}
