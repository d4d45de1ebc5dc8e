/*
 * Holds a PDF stream object: a property dictionary plus the stored bytes in originalStream, a
 * slice of either the source document's stream or a buffer, along with the names of the filters
 * those bytes carry. CreateWritableStreamInstance returns a decoded copy for editing.
 * CommitChanges re-encodes that copy, possibly adding FlateDecode, then rewrites /Filter and
 * replaces the stored data. SaveObjectToStream writes dictionary and data once, after which
 * commits throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MELREMEX.PdfMerge.Filters;
using System.IO;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Class to represent PDF stream.
    /// Expose properties that consist of actual PDF stream mechanics
    /// </summary>
    class PDFStream : PDFObject
    {
        /// <summary>
        /// Gets PDF document that owns this object
        /// </summary>
        public PdfDocument Owner { get; private set; }

        /// <summary>
        /// True for streams created here or replaced by CommitChanges, false after
        /// LoadObjectFromStream; Clone copies it.
        /// </summary>
        private bool wasChanged;

        /// <summary>
        /// Set by SaveObjectToStream; it turns later saves into no-ops and makes later commits
        /// throw.
        /// </summary>
        private bool wasSaved;
        internal PDFDictionary properties;
        /// <summary>
        /// Gets stream properties mirrored to here
        /// </summary>
        public PDFDictionary Properties { get { return properties; } }

        /// <summary>
        /// Gets value indicating if stream was flushed to disk previously
        /// </summary>
        public bool WasSaved { get { return wasSaved; } }

        /// <summary>
        /// Gets value indicating if the stream was changed by calling CommitChanges
        /// This value is stored internally, and is not saved to PDF file as of now
        /// 
        /// The value indicates that stream was completely overwritten and no original
        /// stream is present yet in a buffer
        /// </summary>
        public bool WasChanged { get { return wasChanged; } }

        #region Stream mechanics

        private PdfStreamInstance originalStream;

        /// <summary>
        /// Maps a filter name to a codec. Any name without a case, such as JPXDecode or Crypt,
        /// becomes an Unknown that keeps the name but codes nothing. JBIG2Decode uses a shared
        /// instance, and FlateDecode is built with the owner's compression quality.
        /// </summary>
        private IPdfFilter GetFilterCodec(string filterName)
        {
            switch (filterName)
            {
                case "FlateDecode":
                    return new FlateDecode(this.Owner.CompressionQuality);
                case "CCITTFaxDecode":
                    return new CCITTFaxDecode();
                case "ASCIIHexDecode":
                    return new ASCIIHexDecode();
                case "ASCII85Decode":
                    return new ASCII85Decode();
                case "RunLengthDecode":
                    return new RunLengthDecode();
                case "JBIG2Decode":
                    return JBIG2Decode.Instance;
                case "DCTDecode":
                    return new DCTDecode();
                case "LZWDecode":
                    return new LZWDecode();

                default:
                    return new Unknown(filterName);
            }
        }

        /// <summary>
        /// Each case returns the name unchanged, as does the default, so the result always equals
        /// the name's string.
        /// </summary>
        private string GetFilterFullName(PDFName pd)
        {
            switch ((string)pd)
            {
                case "FlateDecode": return "FlateDecode";
                case "CCITTFaxDecode": return "CCITTFaxDecode";
                case "ASCIIHexDecode": return "ASCIIHexDecode";
                case "ASCII85Decode": return "ASCII85Decode";
                case "RunLengthDecode": return "RunLengthDecode";
                case "JBIG2Decode": return "JBIG2Decode";
                case "DCTDecode": return "DCTDecode";
                case "LZWDecode": return "LZWDecode";
                case "JPXDecode": return "JPXDecode";
                case "Crypt": return "Crypt";
                default: return (string)pd;
            }
        }

        /// <summary>
        /// /Filter may be a single name or an array of names, each cast to PDFName; a missing
        /// /Filter yields an empty list.
        /// </summary>
        private System.Collections.Generic.List<IPdfFilter> GetFilterCodecList()
        {
            System.Collections.Generic.List<IPdfFilter> ret = new List<IPdfFilter>();

            PDFObject pfl = Properties["Filter"];

            if (pfl != null)
            {
                if (pfl is PDFArray)
                {
                    foreach (PDFObject pd in (PDFArray)pfl)
                    {
                        ret.Add(GetFilterCodec(GetFilterFullName((PDFName)pd)));
                    }
                }
                else
                {
                    ret.Add(GetFilterCodec(GetFilterFullName((PDFName)pfl)));
                }
            }

            return ret;
        }

        private System.Collections.Generic.List<string> GetFilterStringList()
        {
            System.Collections.Generic.List<string> ret = new List<string>();

            PDFObject pfl = Properties["Filter"];

            if (pfl != null)
            {
                if (pfl is PDFArray)
                {
                    foreach (PDFObject pd in (PDFArray)pfl)
                    {
                        ret.Add(GetFilterFullName((PDFName)pd));
                    }
                }
                else
                {
                    ret.Add(GetFilterFullName((PDFName)pfl));
                }
            }

            return ret;
        }

        /// <summary>
        /// A new stream starts with an empty dictionary and an empty buffer, and counts as changed.
        /// </summary>
        private PDFStream()
        {
            properties = new PDFDictionary();
            originalStream = new PdfStreamInstance(new BufferedStream(), 0, 0);

            wasChanged = true;
            wasSaved = false;
        }

        public PDFStream(PdfDocument Owner)
            : this()
        {
            this.Owner = Owner;
        }

        /// <summary>
        /// Decodes the stored bytes through the leading run of codecs and returns them in a new
        /// buffer. From the first non-codec on, every filter, codec or not, is only recorded in the
        /// result's Filters, so the returned data still carries it. With /Filter [/JPXDecode]
        /// nothing is decoded, the bytes are copied, and Filters is [JPXDecode].
        /// </summary>
        public PdfStreamInstance CreateWritableStreamInstance()
        {
            Stream s = originalStream.Stream;

            bool decoding = true;

            var cList = GetFilterCodecList();

            System.Collections.Generic.List<string> newFilters = new List<string>();
            foreach (IPdfFilter c in cList)
            {
                if (decoding && c.IsCODEC())
                {
                    Stream snew = new BufferedStream();
                    s.Position = 0;
                    c.Decode(s, snew);
                    // Intermediate buffers are closed once consumed; the stored stream is never
                    // closed here.
                    if (s != originalStream.Stream)
                    {
                        s.Close();
                        s = null;
                    }
                    s = snew;
                }
                else
                {
                    decoding = false;
                    newFilters.Add(c.ToString());
                }
            }

            // No codec ran, so the bytes are copied; handing out the stored stream itself would
            // let edits alter it before a commit.
            if (s == originalStream.Stream)
            {
                Stream sn = new BufferedStream();
                s.Position = 0;
                PDFUtils.CopyStream(s, sn);
                s = sn;
            }

            PdfStreamInstance ret = new PdfStreamInstance(s, 0, s.Length);
            ret.Filters.AddRange(newFilters);

            return ret;
        }

        /// <summary>
        /// Instance.Filters names the filters the bytes still carry, and Instance.AppendFilters
        /// names the filters to apply now. FlateDecode is added to AppendFilters unless compression
        /// is off (quality 0, ForceStreamsUnpacked or /Type /Metadata) or one of the listed
        /// compressing filters is already present.
        /// </summary>
        public void CommitChanges(PdfStreamInstance Instance)
        {
            if (!Instance.Stream.WasChanged)
            {
                //nothing changed
                return;
            }

            if (wasSaved)
            {
                throw new Exception("Cannot commit changes to a flushed stream. Please flush the stream only after commiting changes");
            }

            wasChanged = true;

            originalStream.Dispose();
            originalStream = null;

            // /Filter is rebuilt from scratch: first the names the bytes already carry, then each
            // codec applied below.
            PDFArray pfl = new PDFArray();
            properties["Filter"] = pfl;

            Stream ms = new BufferedStream();
            Stream s = Instance.Stream;
            s.Position = 0;
            long blockSize = Instance.Stream.Length;
            long blockOffset = 0;

            //avoid double ASCII filtering on images
            //and double compression
            System.Collections.Generic.List<string> dslist = new List<string>();
            dslist.Add(CCITTFaxDecode.FullFilterName());
            dslist.Add(DCTDecode.FullFilterName());
            dslist.Add(FlateDecode.FullFilterName());
            dslist.Add(JBIG2Decode.FullFilterName());
            dslist.Add(LZWDecode.FullFilterName());
            bool useCompression = true;
            if (this.Owner.CompressionQuality == 0 || this.Owner.ForceStreamsUnpacked)
            {
                useCompression = false;
            }
            string streamname = (string)this.properties["Type"];
            if (streamname == "Metadata")
            {
                //don't compress xmp data
                useCompression = false;
            }

            foreach (string l in dslist)
            {
                if (Instance.Filters.Contains(l) || Instance.AppendFilters.Contains(l))
                {
                    useCompression = false;
                    break;
                }
            }

            if (useCompression)
            {
                Instance.AppendFilters.Add(FlateDecode.FullFilterName());
            }

            bool continueEncode = true;
            var cList = new System.Collections.Generic.List<IPdfFilter>();
            foreach (var l in Instance.AppendFilters)
            {
                cList.Add(GetFilterCodec(l));
            }

            foreach (var l in Instance.Filters)
            {
                pfl.Add(new PDFName(l));
            }

            System.Collections.Generic.List<string> newFilters = new List<string>();

            System.Collections.Generic.List<string> newAppendFilters = new List<string>();
            newAppendFilters.AddRange(Instance.Filters);

            // Applies AppendFilters codecs in order until the first non-codec; every name from
            // there on is only recorded in newFilters. The last codec of the run writes into ms
            // and earlier ones write into temporary buffers, while blockOffset and blockSize mark
            // where the final output lies.
            for (int i = 0; i < cList.Count; i++)
            {
                if (continueEncode && cList[i].IsCODEC())
                {
                    bool shouldPrintDsName = false;
                    if (i == cList.Count - 1)
                    {
                        shouldPrintDsName = true;
                    }
                    else
                    {
                        if (!(cList[i + 1].IsCODEC()))
                        {
                            shouldPrintDsName = true;
                        }
                    }

                    Stream snew;

                    //if not last filter is used, write to a temp stream
                    //last filter is always output to actual destination
                    if (shouldPrintDsName)
                    {
                        snew = ms;
                    }
                    else
                    {
                        snew = new BufferedStream();
                    }

                    blockOffset = snew.Position;

                    cList[i].Encode(s, snew);
                    blockSize = snew.Position - blockOffset;

                    // At i = 0, s is still the caller's Instance.Stream and stays open; any stream
                    // closed here is an earlier temporary output.
                    if (i != 0)
                    {
                        s.Close();
                        s = null;
                    }

                    //every iteration should refer to previous stream
                    s = snew;

                    pfl.Add(new PDFName(cList[i].ToString()));

                    newAppendFilters.Add(cList[i].ToString());
                }
                else
                {
                    continueEncode = false;

                    newFilters.Add(cList[i].ToString());
                }
            }

            //no CODECs found in the chain, perform stream copy
            if (s == Instance.Stream)
            {
                blockOffset = ms.Position;
                PDFUtils.CopyStream(s, ms, blockSize);
            }

            // The stored data becomes the slice of ms holding the final output. Filters lists
            // every name now on the bytes, and AppendFilters lists the names that were not
            // applied.
            originalStream = new PdfStreamInstance(ms, blockOffset, blockSize);
            originalStream.AppendFilters.AddRange(newFilters);
            originalStream.Filters.AddRange(newAppendFilters);
        }

        #endregion

        #region PDF save/load

        /// <summary>
        /// Points the stored data at the document's own stream without copying; the third argument
        /// is an end position, hence Position + Length. Filter names are read from the /Filter
        /// entry already in properties.
        /// </summary>
        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            wasChanged = false;

            originalStream.Dispose();
            originalStream = null;
            originalStream = new PdfStreamInstance(stream, Position, Position + Length);

            var flist = GetFilterStringList();

            originalStream.Filters.AddRange(flist);
            flist.Clear();
            flist = null;
        }

        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            if (wasSaved)
                return;

            // /Length is taken from the current data, so it matches the bytes written below. An
            // empty /Filter array, which CommitChanges leaves when no filter applies, is removed.
            properties["Length"] = originalStream.Stream.Length;
            PDFArray pdFilter = properties["Filter"] as PDFArray;
            if (pdFilter != null)
            {
                if (pdFilter.Count == 0)
                {
                    properties["Filter"] = null;
                }
            }
            properties.SaveObjectToStream(stream, this);

            string line = "stream\n";
            byte[] data = PDFUtils.GetBytes(line);
            stream.Write(data, 0, data.Length);

            originalStream.Stream.Position = 0;
            // A short copy throws rather than leaving a truncated stream behind a wrong /Length.
            long writtenLength = PDFUtils.CopyStream(originalStream.Stream, stream, originalStream.Stream.Length, 1048576);
            if (writtenLength != originalStream.Stream.Length)
            {
                throw new Exception("Error while writing stream to disk");
            }

            line = "\nendstream";
            data = PDFUtils.GetBytes(line);
            stream.Write(data, 0, data.Length);

            wasSaved = true;
        }

        /// <summary>
        /// Copies the stored bytes into a new buffer in 1024-byte reads so the clone does not
        /// depend on the source document's stream. wasSaved is reset so the clone can be written
        /// into NewOwner.
        /// </summary>
        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            PDFStream ret = new PDFStream(NewOwner);
            ret.wasChanged = this.wasChanged;
            ret.wasSaved = false;

            long blockSize = this.originalStream.Stream.Length;
            long blockOffset;
            {
                Stream newStream = new BufferedStream();
                originalStream.Stream.Position = 0;
                int readBytes;
                byte[] toRead = new byte[1024];
                while (true)
                {
                    readBytes = originalStream.Stream.Read(toRead, 0, toRead.Length);
                    if (readBytes <= 0)
                        break;

                    newStream.Write(toRead, 0, readBytes);
                }

                blockOffset = 0;

                ret.originalStream = new PdfStreamInstance(newStream, blockOffset, blockSize);
            }
            ret.originalStream.Filters.AddRange(this.originalStream.Filters);
            ret.originalStream.AppendFilters.AddRange(this.originalStream.AppendFilters);
            ret.properties = this.properties.Clone(NewOwner) as PDFDictionary;

            return ret;
        }

        #endregion

        /// <summary>
        /// The properties check makes repeat calls do nothing; the first call releases both the
        /// dictionary and the data.
        /// </summary>
        internal override void Dispose()
        {
            if (properties != null)
            {
                PDFDictionary pdd = properties;
                properties = null;
                pdd.Dispose();
                if (originalStream != null)
                {
                    originalStream.Dispose();
                }
                originalStream = null;
            }
        }
    }
}
