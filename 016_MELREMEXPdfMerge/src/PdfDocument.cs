#region Using Directives

using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using MELREMEX.PdfMerge.Filters;

#endregion

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Represents a PDF file
    /// </summary>
    public sealed class PdfDocument
    {
        /// <summary>
        /// The stream level compression quality of compressed PDF streams
        /// </summary>
        public byte CompressionQuality
        {
            get;
            set;
        }

        /// <summary>
        /// Allows the document to unpack all packed streams inside document and save it to a PDF uncompressed. This option should be available only if compression quality = NoCompression OR certain filters applied to the stream do not apply to PDF specification (eg, LZWDecode)
        /// </summary>
        public bool ForceStreamsUnpacked
        {
            get;
            set;
        }

        // the pdf root catalog
        private PDFIndirectObject pioCatalog;

        // the PDF info catalog
        private PDFIndirectObject pioInfo;

        // the current pages object
        private PDFIndirectObject pioCurrentPages;

        /// <summary>
        /// Every indirect object of the document in creation or load order; Save writes them in
        /// this order and GetPdfObject searches it.
        /// </summary>
        internal List<PDFIndirectObject> PdfObjects;

        /// <summary>
        /// Trailer dictionaries read from a loaded file; RecreateInternalStructure uses the first
        /// one that has Root, and Save replaces them all with one new trailer.
        /// </summary>
        internal List<PDFDictionary> PdfTrailers;

        // pages in the PDF document
        internal List<PDFIndirectObject> Pages;

        // true type fonts in the PDF document
        internal Dictionary<string, PDFIndirectObject> Fonts;

        /// <summary>
        /// Maps objects of a file being appended to their copies in this document, so an object
        /// shared by several source objects is copied only once. AppendPDF clears it before and
        /// after each file.
        /// </summary>
        private Dictionary<PDFIndirectObject, PDFIndirectObject> _AssignedIndirectObjects = new Dictionary<PDFIndirectObject, PDFIndirectObject>();

        internal PDFDictionary Catalog
        {
            get
            {
                if (null == pioCatalog)
                    return null;

                return pioCatalog.InnerPDFObject as PDFDictionary;
            }
        }

        internal PDFDictionary Info
        {
            get
            {
                if (null == pioInfo)
                    return null;

                return pioInfo.InnerPDFObject as PDFDictionary;
            }
        }

        internal PDFDictionary CurrentPages
        {
            get
            {
                if (null == pioCurrentPages)
                    return null;

                return pioCurrentPages.InnerPDFObject as PDFDictionary;
            }
        }

        /// <summary>
        /// Highest generation found in a loaded file; every new object gets it.
        /// </summary>
        int CurrentGeneration = 0;

        /// <summary>
        /// Highest object number in use; new objects take the next value, so numbers never repeat
        /// within the document.
        /// </summary>
        int TopIndirectObjectNumber = 0;

        /// <summary>
        /// The output stream for a created (not loaded) document. May be NULL for loaded documents.
        /// </summary>
        public Stream OutputStream
        {
            get
            {
                return this.outputStream;
            }
        }

        // the stream to save data when completed PDF is done
        private Stream outputStream;

        /// <summary>
        /// Makes sure the header is written once, whether Save or FlushAndReleaseFlushedObjects
        /// runs first.
        /// </summary>
        private bool headerSaved;

        /// <summary>
        /// The document's interactive form; PdfAcroForm's constructor enters it in the catalog.
        /// </summary>
        public PdfAcroForm AcroForm { get; set; }

        /// <summary>
        /// Gets the amount of pages in current document
        /// </summary>
        public int PageCount
        {
            get
            {
                return this.Pages.Count;
            }
        }

        /// <summary>
        /// Adds a new page to the document
        /// </summary>
        /// <returns>The added page</returns>
        public PdfPage AddPage()
        {
            // a new page represents a dictionary
            PdfPage page = new PdfPage(this, this.pioCurrentPages);

            // the new page is added to the PAGES list
            this.Pages.Add(page.PageObject);

            // now we update the counter of pages
            (this.CurrentPages["Count"] as PDFNumeric).Value++;

            // now we add the reference to the kids
            (this.CurrentPages["Kids"] as PDFArray).Add(page.PageObject);

            // that's it
            return page;
        }

        /// <summary>
        /// Gets the instance of a page based on its index
        /// </summary>
        /// <param name="index">The page's index to retrieve. The rage is [0, PageCount)</param>
        /// <returns>Page instance</returns>
        public PdfPage RetrievePage(int index)
        {
            // Wraps the stored page object in a new PdfPage on every call; index outside [0,
            // PageCount) throws.
            return new PdfPage(this.Pages[index]);
        }

        /// <summary>
        /// Flush all stream objects to the stream le setup in PdfDocument's constructor if one was set
        /// </summary>
        public void FlushAndReleaseFlushedObjects()
        {
            // Flushing needs an output stream; a document loaded for reading only, as in
            // AppendPDF, has none.
            if (null == this.outputStream)
                throw new Exception("Cannot flush objects because no output stream was assigned. All data is in memory!");

            // first of all save header if is the first flush going on
            this.WritePdfHeader(this.outputStream);

            // parcurgem toate obiectele deja scrise si le eliberam din memorie
            // we do not care about things that are not written because we are
            // not writing xrefs or any other stuff
            foreach (PDFIndirectObject pio in this.PdfObjects)
                if (pio.InnerPDFObject is PDFStream) // save only streams
                    pio.SaveObjectToStream(this.outputStream, null, true);
        }

        /// <summary>
        /// Creates a new indirect PDF object
        /// </summary>
        /// <returns>The indirect object</returns>
        internal PDFIndirectObject CreateNewUniqueIndirectObject()
        {
            // Pre-increment, so the first object in a new document is 1; object 0 is the free head
            // of the xref table.
            PDFIndirectObject po = new PDFIndirectObject(this, ++this.TopIndirectObjectNumber, this.CurrentGeneration);
            this.PdfObjects.Add(po);
            return po;
        }

        internal PDFIndirectObject CreateNewUniqueIndirectObject(PDFIndirectObject ForeignIndirectObject)
        {
            // The same foreign object always maps to the same new object, so a reference cycle
            // ends here instead of creating copies without end.
            if (this._AssignedIndirectObjects.ContainsKey(ForeignIndirectObject))
                return this._AssignedIndirectObjects[ForeignIndirectObject];

            PDFIndirectObject response = this.CreateNewUniqueIndirectObject();
            this._AssignedIndirectObjects[ForeignIndirectObject] = response;
            return response;
        }

        /// <summary>
        /// Type1 fonts supported yet in pdfWrite. No embedding is done.
        /// </summary>
        public static string[] Type1FontNames = new string[]
                                      {
                                        "Courier",
                                        "Courier-Bold",
                                        "Courier-Oblique",
                                        "Courier-BoldOblique",
                                        "Helvetica",
                                        "Helvetica-Bold",
                                        "Helvetica-Oblique",
                                        "Helvetica-BoldOblique",
                                        "Times-Roman",
                                        "Times-Bold",
                                        "Times-Italic",
                                        "Times-BoldItalic",
                                        "Symbol",
                                        "ZapfDingbats"
                                      };

        /// <summary>
        /// Gets core post script font name combining given post script name with bold and italic properties
        /// </summary>
        /// <param name="FontName">Font's post script name to format</param>
        /// <param name="Bold">Is bold?</param>
        /// <param name="Italic">Is italic?</param>
        /// <returns>The connected postscript font name</returns>
        public static string GetPostScriptFontName(string FontName, bool Bold, bool Italic)
        {
            string postscriptName = FontName.Trim();
            postscriptName = postscriptName.Replace(" ", "");

            // Style is added after a comma, for example "Times New Roman" with bold and italic
            // becomes "TimesNewRoman,BoldItalic"; a plain font gets no comma.
            postscriptName += (Bold || Italic) ? "," : "";
            postscriptName += Bold ? "Bold" : "";
            postscriptName += Italic ? "Italic" : "";

            return postscriptName;
        }

        /// <summary>
        /// Type1 fonts supported yet in pdfWrite. No embedding is done.
        /// </summary>
        /// <param name="DefaultType1FontName">Font name to be created in document.</param>
        /// <returns>A PDF object based on a PDF dictionary with /BaseFont and /Subtype defined </returns>
        public PDFIndirectObject CreateFont_Type1(string DefaultType1FontName)
        {
            return this.CreateFont(DefaultType1FontName, null, "Type1");
        }

        /// <summary>
        /// Creates a new true type font.
        /// </summary>
        /// <param name="PostScriptFontName">Font's post script name (use GetPostScriptFontName to compile the post script font name</param>
        /// <returns>The PDF font object</returns>
        public PDFIndirectObject CreateFont_TrueType(string PostScriptFontName)
        {
            return this.CreateFont(PostScriptFontName, null, "TrueType");
        }

        /// <summary>
        /// Creates a font to be used in a PDF file
        /// </summary>
        /// <param name="PostScriptFontName">Font's post script</param>
        /// <param name="FontDescriptor">Font descriptor to be used</param>
        /// <param name="FontType">Font type of font</param>
        /// <returns>The font PDF indirect object</returns>
        internal PDFIndirectObject CreateFont(string PostScriptFontName, PDFIndirectObject FontDescriptor, string FontType)
        {
            // Fonts are cached by name, so asking again for the same name returns the first object
            // and ignores a different FontType.
            if (this.Fonts.ContainsKey(PostScriptFontName))
                return this.Fonts[PostScriptFontName];

            PDFIndirectObject pioFont = this.CreateNewUniqueIndirectObject();
            this.Fonts.Add(PostScriptFontName, pioFont);
            PDFDictionary fontDictionary = new PDFDictionary();
            pioFont.InnerPDFObject = fontDictionary;

            fontDictionary["Type"] = "Font";
            fontDictionary["Subtype"] = FontType;
            fontDictionary["BaseFont"] = PostScriptFontName;

            if (null != FontDescriptor)
            {
                fontDictionary["FontDescriptor"] = FontDescriptor;
                // Width fields are added only when a descriptor is given; the Widths array starts
                // empty.
                fontDictionary["FistChar"] = 1;
                fontDictionary["LastChar"] = 255;
                fontDictionary["Widths"] = new PDFArray();
            }

            return pioFont;
        }

        private PDFIndirectObject CreateFontDescriptor(string FileName, bool IncludeFontInPdf)
        {
            return null;
        }

        /// <summary>
        /// Creates a PDF image from a Bitmap
        /// </summary>
        /// <param name="img">The image to create the PDF image from</param>
        /// <returns>The image's PDF representation as an indirect object</returns>
        public PDFIndirectObject CreateImage(Bitmap img)
        {
            return this.CreateImage(img, Color.Empty);
        }
        /// <summary>
        /// Creates a jpeg PDF image from a jpeg stream.
        /// </summary>
        /// <param name="Width">The width of the decoded image</param>
        /// <param name="Height">The height of the decoded image</param>
        /// <param name="JpegData">The stream of jpeg encoded data</param>
        /// <param name="GrayScale">True im the data is a grayscale image or false if it's a RGB color image</param>
        public PDFIndirectObject CreateJpegImage(int Width, int Height, Stream JpegData, bool GrayScale)
        {
            PDFIndirectObject pio = this.CreateNewUniqueIndirectObject();
            PDFStream stream = new PDFStream(this);
            pio.InnerPDFObject = stream;

            stream.Properties["Subtype"] = "Image";
            // PDF numbers are stored as doubles; Width and Height are the decoded image size and
            // are not checked against the JPEG data.
            stream.Properties["Width"] = Width;
            stream.Properties["Height"] = Height;
            stream.Properties["BitsPerComponent"] = 8;
            stream.Properties["ColorSpace"] = (GrayScale) ? "DeviceGray" : "DeviceRGB";

            PdfStreamInstance streamInstance = stream.CreateWritableStreamInstance();

            // The encoded bytes are copied unchanged and marked DCTDecode, so a reader decodes
            // them as JPEG.
            PDFUtils.CopyStream(JpegData, streamInstance.Stream);
            streamInstance.Filters.Add(DCTDecode.FullFilterName());

            stream.CommitChanges(streamInstance);
            return pio;
        }

        /// <summary>
        /// Creates a PDF image from a Bitmap with a transparent color
        /// </summary>
        /// <param name="img">The image to create the PDF image from</param>
        /// <param name="TransparentColor">A color from the given image which should be transparent. Parameter is ignored if set to Color.Empty</param>
        /// <returns>The image's PDF representation as an indirect object</returns>
        public PDFIndirectObject CreateImage(Bitmap img, Color TransparentColor)
        {
            PDFIndirectObject pio = this.CreateNewUniqueIndirectObject();
            PDFStream stream = new PDFStream(this);
            pio.InnerPDFObject = stream;

            stream.Properties["Subtype"] = "Image";
            stream.Properties["Width"] = img.Width;
            stream.Properties["Height"] = img.Height;

            byte[] imagePalette = null;
            int bitsPerPixel = 1;
            int maxColorIndex = 1;

            PixelFormat pixelFormat = img.PixelFormat;
            switch (pixelFormat)
            {
                case PixelFormat.Format1bppIndexed:
                    bitsPerPixel = 1;
                    maxColorIndex = 1;
                    break;
                case PixelFormat.Format4bppIndexed:
                    bitsPerPixel = 4;
                    maxColorIndex = 15;
                    break;
                case PixelFormat.Format8bppIndexed:
                    bitsPerPixel = 8;
                    maxColorIndex = 255;
                    break;
                default:
                    bitsPerPixel = 8;
                    // Any format that is not indexed is read as 24-bit RGB; LockBits converts the
                    // pixels when they are locked.
                    pixelFormat = PixelFormat.Format24bppRgb;
                    break;
            }

            if (pixelFormat != PixelFormat.Format24bppRgb)
            {
                ColorPalette pal = img.Palette;
                // The palette has room for every index the bit depth can hold, 3 bytes each, for
                // example 16 colours and 48 bytes at 4 bpp. Unused slots stay zero.
                imagePalette = new byte[3 * (maxColorIndex + 1)];
                int i = 0;

                // Assumes the bitmap palette has no more entries than the bit depth allows, or the
                // writes go past the buffer.
                foreach (Color c in pal.Entries)
                {
                    imagePalette[i] = c.R;
                    imagePalette[i + 1] = c.G;
                    imagePalette[i + 2] = c.B;

                    i += 3;
                }
            }

            stream.Properties["BitsPerComponent"] = bitsPerPixel;

            PDFArray parArr;

            if (null != imagePalette)
            {
                PDFArray spaceDef;
                stream.Properties["ColorSpace"] = spaceDef = new PDFArray();
                spaceDef.Add((PDFObject)"Indexed");
                spaceDef.Add((PDFObject)"DeviceRGB");
                spaceDef.Add((PDFObject)maxColorIndex);
                spaceDef.Add((PDFObject)imagePalette);

                if (TransparentColor != Color.Empty)
                {
                    // Colour-key mask for an indexed image: [i i] hides palette index i. Only the
                    // first matching entry is used; with no match the array stays empty.
                    stream.Properties["Mask"] = parArr = new PDFArray();
                    for (int i = 0; i < img.Palette.Entries.Length; i++)
                        if (img.Palette.Entries[i].R == TransparentColor.R &&
                            img.Palette.Entries[i].G == TransparentColor.G &&
                            img.Palette.Entries[i].B == TransparentColor.B)
                        {
                            parArr.Add((PDFObject)i);
                            parArr.Add((PDFObject)i);
                            break;
                        }
                }

            }
            else
            {
                stream.Properties["ColorSpace"] = "DeviceRGB";

                if (TransparentColor != Color.Empty)
                {
                    stream.Properties["Mask"] = parArr = new PDFArray();
                    // For RGB the mask gives a min and max per component, both equal to the
                    // transparent colour, so only that exact colour is hidden.
                    parArr.Add((PDFObject)TransparentColor.R);
                    parArr.Add((PDFObject)TransparentColor.R);
                    parArr.Add((PDFObject)TransparentColor.G);
                    parArr.Add((PDFObject)TransparentColor.G);
                    parArr.Add((PDFObject)TransparentColor.B);
                    parArr.Add((PDFObject)TransparentColor.B);
                }
            }

            BitmapData bd = img.LockBits(Rectangle.FromLTRB(0, 0, img.Width, img.Height), ImageLockMode.ReadWrite, pixelFormat);
            PdfStreamInstance streamInstance = stream.CreateWritableStreamInstance();
            Stream wstream = streamInstance.Stream;
            wstream.Position = 0;

            // Rows hold packed pixels rounded up to whole bytes, for example a 10 pixel wide 1 bpp
            // row takes 2 bytes. At 24 bpp this gives one byte per pixel, and the next line makes
            // it three.
            int pixelRowBytes = (int)Math.Ceiling((bd.Width * bitsPerPixel) / 8.0);

            if (bd.PixelFormat == PixelFormat.Format24bppRgb)
                pixelRowBytes *= 3;

            byte[] line = new byte[pixelRowBytes];

            for (int rowIndex = 0; rowIndex < bd.Height; rowIndex++)
            {
                // Each row starts at Scan0 plus row times Stride, since Stride can include padding
                // past the pixel data.
                IntPtr pixelRow = new IntPtr(bd.Scan0.ToInt64() + (rowIndex * bd.Stride));
                Marshal.Copy(pixelRow, line, 0, line.Length);

                if (bd.PixelFormat == PixelFormat.Format24bppRgb)
                {
                    // GDI+ keeps 24-bit pixels in BGR order and PDF DeviceRGB wants RGB, so bytes
                    // 0 and 2 of each pixel are swapped.
                    for (int ci = 0; ci < line.Length / 3; ci++)
                    {
                        byte b = line[ci * 3];
                        line[ci * 3] = line[ci * 3 + 2];
                        line[ci * 3 + 2] = b;
                    }
                }

                wstream.Write(line, 0, pixelRowBytes);
            }

            img.UnlockBits(bd);
            stream.CommitChanges(streamInstance);

            return pio;
        }

        /// <summary>
        /// Gets an indirect object of the document by its object and generation numbers
        /// </summary>
        /// <param name="ObjectNumer">The object number to look for</param>
        /// <param name="GenerationNumber">The generation number to look for</param>
        /// <returns>The found indirect object or null if there is none</returns>
        public PDFIndirectObject GetPdfObject(int ObjectNumer, int GenerationNumber)
        {
            // A probe object used only for IndexOf, so PDFIndirectObject equality has to compare
            // object and generation numbers.
            PDFIndirectObject searchedObject = new PDFIndirectObject(this, ObjectNumer, GenerationNumber);
            int objectIndex = this.PdfObjects.IndexOf(searchedObject);
            if (objectIndex < 0)
                return null;

            return this.PdfObjects[objectIndex];
        }

        /// <summary>
        /// Constructor without any initialization
        /// </summary>
        private PdfDocument()
        {
            // Defaults also used by loaded documents and by source documents in AppendPDF.
            CompressionQuality = 6;
            ForceStreamsUnpacked = false;
            this.PdfObjects = new List<PDFIndirectObject>();
            this.PdfTrailers = new List<PDFDictionary>();
            this.Pages = new List<PDFIndirectObject>();
            this.Fonts = new Dictionary<string, PDFIndirectObject>();
        }

        /// <summary>
        /// Creates an empty document with basic PDF structures
        /// </summary>
        /// <param name="PdfToSave">Stream to save PDF documen</param>
        public PdfDocument(Stream PdfToSave) : this()
        {
            this.outputStream = PdfToSave;

            this.TopIndirectObjectNumber = 0;
            this.CurrentGeneration = 0;

            // The private constructor just created these lists, so the clears only make sure the
            // new document starts with no objects.
            this.PdfObjects.Clear();
            this.PdfTrailers.Clear();
            this.Fonts.Clear();
            this.Pages.Clear();

            PDFIndirectObject po;

            // root catalog
            this.pioCatalog = po = this.CreateNewUniqueIndirectObject();
            po.InnerPDFObject = new PDFDictionary();
            this.Catalog["Type"] = "Catalog";

            // info catalog
            this.pioInfo = po = this.CreateNewUniqueIndirectObject();
            po.InnerPDFObject = new PDFDictionary();

            // pages catalog
            this.pioCurrentPages = po = this.CreateNewUniqueIndirectObject();
            po.InnerPDFObject = new PDFDictionary();

            this.Catalog["Pages"] = po;
            this.CurrentPages["Type"] = "Pages";
            // Count and Kids are updated by AddPage and AppendPDF as pages are added.
            this.CurrentPages["Count"] = 0;
            this.CurrentPages["Kids"] = new PDFArray();
        }

        /// <summary>
        /// Loads a PDF document from a Stream
        /// </summary>
        /// <param name="PdfToSave">The stream to save PDF file. If set it will be used as a source for incremental saves (eg flush and dispose of objects), otherwise it will be only used to store memory objects</param>
        /// <param name="PdfToRead">The stream to read a pdf from</param>
        public PdfDocument(Stream PdfToSave, Stream PdfToRead)
            : this()
        {
            this.outputStream = PdfToSave;

            PdfReader sr = new PdfReader(PdfToRead, 0);

            sr.LoadDocument(this);

            // Object numbers, catalog, pages and fonts are rebuilt from the loaded objects so new
            // objects get numbers that are not in use.
            this.RecreateInternalStructure();
        }

        /// <summary>
        /// Walks the page tree depth first. Every Pages node found becomes pioCurrentPages, so the
        /// last node walked gets the new pages. Every other dictionary is added to Pages in
        /// document order.
        /// </summary>
        private void ParcurgePages(PDFIndirectObject pages)
        {
            if (pages.InnerPDFObject is PDFDictionary)
            {
                PDFDictionary pagesDict = pages.InnerPDFObject as PDFDictionary;
                if (pagesDict["Type"] == "Pages")
                {
                    this.pioCurrentPages = pages;

                    PDFArray pagesArray = (PDFArray)pagesDict["Kids"];
                    // A Pages node with no Kids adds no pages.
                    if (null == pagesArray)
                        return;

                    for (int pi = 0; pi < pagesArray.Count; pi++)
                        this.ParcurgePages((PDFIndirectObject)pagesArray[pi]);
                }
                else
                {
                    this.Pages.Add(pages);
                }
            }
        }

        private void RecreateInternalStructure()
        {
            this.CurrentGeneration = 0;
            this.TopIndirectObjectNumber = 0;

            PDFDictionary docTrailer = null;
            foreach (PDFDictionary dictTrailer in this.PdfTrailers)
            {
                if (null != dictTrailer["Root"])
                {
                    docTrailer = dictTrailer;
                    this.pioInfo = dictTrailer["Info"] as PDFIndirectObject;
                    break;
                }
            }

            // we could not find anything? some bad pdf file...
            if (null == docTrailer)
            {
                // When no trailer has Root, one empty trailer is used and Info stays unset.
                docTrailer = new PDFDictionary();

                this.PdfTrailers.Clear();
                this.PdfTrailers.Add(docTrailer);
            }

            foreach (PDFIndirectObject pio in this.PdfObjects)
            {
                if (pio.GenerationNumber > this.CurrentGeneration)
                    this.CurrentGeneration = pio.GenerationNumber;

                if (pio.ObjectNumber > this.TopIndirectObjectNumber)
                    this.TopIndirectObjectNumber = pio.ObjectNumber;

                if (pio.InnerPDFObject is PDFDictionary)
                {
                    PDFDictionary pdfDictionary = pio.InnerPDFObject as PDFDictionary;
                    PDFObject typeObject = pdfDictionary["Type"];

                    // Type is compared to a string, so PDFObject is expected to allow comparison
                    // with a string name.
                    if (typeObject == "Catalog")
                    {
                        // the root
                        this.pioCatalog = pio;

                        this.ParcurgePages((PDFIndirectObject)pdfDictionary["Pages"]);
                    }
                    else if (typeObject == "Font")
                    {
                        string baseFont = (string)pdfDictionary["BaseFont"];
                        if (null != baseFont)
                        {
                            // Indexer, not Add, so a repeated BaseFont keeps the later object and
                            // does not throw.
                            this.Fonts[baseFont] = pio;
                        }
                    }
                }
            }
        }

        // write a document part in xref
        private void WriteXRefEntry(StreamWriter stream, long n, int g, char type)
        {
            // Each xref entry is exactly 20 bytes: 10-digit offset, space, 5-digit generation,
            // space, type letter, CR LF, for example "0000000017 00000 n\r\n".
            stream.Write(n.ToString().PadLeft(10, '0') + ' ' + g.ToString().PadLeft(5, '0') + ' ' + type + "\r\n");
        }

        private void WritePdfHeader(Stream stream)
        {
            if (this.headerSaved)
                return;

            // Header written at the current stream position; the offsets in the xref table assume
            // it starts the file.
            byte[] data = PDFUtils.GetBytes("%PDF-1.6\n");
            stream.Write(data, 0, data.Length);

            this.headerSaved = true;
        }

        private class XRefEntry : IComparable
        {
            public int Gen;
            public int ID;
            public long Offset;
            public bool Deleted;

            #region IComparable Members

            /// <summary>
            /// Orders by object number, then generation, so sorting gives the ascending order the
            /// xref table needs.
            /// </summary>
            int IComparable.CompareTo(object obj)
            {
                if (obj is XRefEntry)
                {
                    XRefEntry xObj = obj as XRefEntry;
                    if (this.ID != xObj.ID)
                        return (this.ID.CompareTo(xObj.ID));

                    return (this.Gen.CompareTo(xObj.Gen));
                }

                throw new Exception("Object not XRefEntry");
            }

            #endregion
        }

        /// <summary>
        /// Saves a PDF document to its stream. Do not use this method on a disposed PDF document.
        /// </summary>
        public void Save()
        {
            this.PdfTrailers.Clear();
            PDFDictionary dictionaryTrailer = new PDFDictionary();

            dictionaryTrailer["Root"] = this.pioCatalog;
            dictionaryTrailer["Info"] = this.pioInfo;
            this.PdfTrailers.Add(dictionaryTrailer);

            // The raw stream is flushed before the writer is created, and the writer uses
            // AutoFlush, so byte writes and text writes keep their order and Position is correct.
            this.outputStream.Flush();

            StreamWriter sw = new StreamWriter(this.outputStream);
            sw.AutoFlush = true;

            #region PDF Header

            this.WritePdfHeader(this.outputStream);

            #endregion

            // used through verification of catalogue
            List<XRefEntry> xrefList = new List<XRefEntry>();

            #region Xref list creation

            XRefEntry xreff = new XRefEntry();
            xreff.Deleted = true;
            // Object 0 is the head of the free list, with generation 65535 and offset 0.
            xreff.Gen = 65535;
            xreff.ID = 0;
            xrefList.Add(xreff);

            PDFStream stream;

            foreach (PDFIndirectObject pio in this.PdfObjects)
            {
                // With ForceStreamsUnpacked, each stream not yet saved is re-committed from its
                // readable form through a new instance that has no filters.
                if (pio.InnerPDFObject is PDFStream && this.ForceStreamsUnpacked)
                {
                    stream = pio.InnerPDFObject as PDFStream;
                    if (!stream.WasSaved)
                    {
                        PdfStreamInstance tmpStreamInstance, newStreamInstance;

                        tmpStreamInstance = stream.CreateWritableStreamInstance();
                        newStreamInstance = new PdfStreamInstance(new BufferedStream(), 0, 0);

                        tmpStreamInstance.Stream.Position = 0;
                        PDFUtils.CopyStream(tmpStreamInstance.Stream, newStreamInstance.Stream);

                        stream.CommitChanges(newStreamInstance);

                    }
                }

                // Writing the object records WrittenOffset, which the xref entry below uses.
                pio.SaveObjectToStream(this.outputStream, null);

                xreff = new XRefEntry();
                xreff.Deleted = false;
                xreff.ID = pio.ObjectNumber;
                xreff.Gen = pio.GenerationNumber;
                xreff.Offset = pio.WrittenOffset;
                xrefList.Add(xreff);
            }

            #endregion

            // write xref in ascii
            sw.Write('\n');

            // as the documentation says: Xref entries must be in increasing order
            xrefList.Sort();
            // remove duplicate xref entries
            int cXref = 0;

            // After sorting, duplicate IDs are next to each other; the earlier one is removed so
            // only the highest generation of each object remains.
            while (cXref + 1 < xrefList.Count)
            {
                if (xrefList[cXref].ID == xrefList[cXref + 1].ID)
                    xrefList.RemoveAt(cXref);
                else
                    cXref++;
            }

            // Taken after the text writer is flushed, so it points at the "xref" keyword for
            // startxref.
            long xrefStart = this.outputStream.Position;

            sw.Write("xref\n");
            int k = 0;
            int j = 0;

            while (j < xrefList.Count)
            {
                // Ends a subsection when the next ID does not follow on, so each run of
                // consecutive IDs gets its own "start count" header. For example IDs 0-3 and 7-8
                // give "0 4" and "7 2".
                if (k + 1 == xrefList.Count || xrefList[k].ID + 1 != xrefList[k + 1].ID)
                {
                    sw.Write(xrefList[j].ID + " " + (k - j + 1) + "\r\n");
                    for (int g = j; g <= k; g++)
                        this.WriteXRefEntry(sw, xrefList[g].Offset, xrefList[g].Gen, (xrefList[g].Deleted) ? 'f' : 'n');

                    j = k + 1;
                }
                k++;
            }

            sw.Write("trailer\n");
            foreach (PDFDictionary tmpTrailer in this.PdfTrailers)
            {
                // Only the trailer with Root is written; Save has just created one.
                if (null != tmpTrailer["Root"])
                    tmpTrailer.SaveObjectToStream(this.outputStream, null);
            }

            sw.WriteLine("\nstartxref");
            sw.WriteLine(xrefStart);
            sw.Write("%%EOF");
        }

        /// <summary>
        /// Dispose the document and release all its resources. Please note that after calling Dispose you can no longer call Save since Dispose also destroys savedFromDocument
        /// </summary>
        public void Dispose()
        {
            if (null != this.PdfObjects)
            {
                this.PdfTrailers.Clear();
                this.Pages.Clear();
                this.Fonts.Clear();
                this.pioCatalog = null;
                this.pioCurrentPages = null;
                this.pioInfo = null;

                foreach (PDFIndirectObject pdfIndirectObject in this.PdfObjects)
                {
                    pdfIndirectObject.Dispose();
                }
                this.PdfObjects.Clear();
                // PdfObjects is set to null, so Dispose runs once and Save cannot be called
                // afterwards.
                this.PdfObjects = null;
            }
        }

        /// <summary>
        /// Appends anothe file to an existent document. NOTE: RESOURCES ARE NOT AND WILL NOT BE MERGED. THE DOCUMENT TO APPEND MUST HAVE DISTINCT RESOURCES. NO FONT / IMAGE / OBJECT CHECKING IS DONE.
        /// </summary>
        /// <param name="FileName">File name to append to the document</param>
        public void AppendPDF(string FileName)
        {
            // make sure we never used anything of this
            this._AssignedIndirectObjects.Clear();

            // open a read stream
            FileStream fs = File.OpenRead(FileName);
            Stream sm = fs;

            // create the source PDF document
            PdfDocument pdfSource = new PdfDocument(null, fs);

            foreach (PDFIndirectObject ppio in pdfSource.Pages)
            {
                // Each source page becomes a new page object added under the current Pages node;
                // the Count and Kids updates must match each other.
                PDFIndirectObject pio = this.CreateNewUniqueIndirectObject();
                PDFDictionary pioDictionary = new PDFDictionary();
                pio.InnerPDFObject = pioDictionary;

                (this.CurrentPages["Count"] as PDFNumeric).Value++;
                (this.CurrentPages["Kids"] as PDFArray).Add(pio);
                this.Pages.Add(pio);

                pioDictionary["Type"] = new PDFName("Page");
                pioDictionary["Parent"] = this.pioCurrentPages;

                PDFDictionary ppioDict = ppio.InnerPDFObject as PDFDictionary;

                // Cloning into this document copies the page content and every object it refers
                // to, using _AssignedIndirectObjects to copy shared objects once.
                PDFObject sourceContents = ppioDict["Contents"];
                if (null != sourceContents)
                    pioDictionary["Contents"] = sourceContents.Clone(this);
                // Resources and MediaBox may be inherited from parent Pages nodes, so they are
                // taken from the nearest ancestor that defines them; the new page has no ancestors
                // from the source.
                pioDictionary["Resources"] = PdfPage.GetInheritablePageObject(ppioDict, "Resources").Clone(this);
                pioDictionary["MediaBox"] = PdfPage.GetInheritablePageObject(ppioDict, "MediaBox").Clone(this);
            }

            // The source is disposed only after all pages are cloned, because the clones read from
            // its objects.
            pdfSource.Dispose();
            pdfSource = null;

            sm.Close();

            // delete all data after the merge is done
            this._AssignedIndirectObjects.Clear();
        }
    }
}
