using System;
using System.Collections.Generic;
using MELREMEX.PdfMerge;
using MELREMEX.PdfMerge.Filters;
using System.IO;

namespace MELREMEX.PdfMerge.Images
{
	/// <summary>
	/// Represents a PDF stream object
	/// PDF Streams are objects with data converted and encoded in a series of filters, and have
	/// a dictionary that defines the stream data encoding, and other properties
	/// </summary>
    internal class PDFStream : PDFObject
    {
        PDFDictionary properties;
        ///The buffer wich contain the data that this stream represents
        MemoryStream memBlock;
        int memBlockOffset;
        int memBlockLength;
        public string RootFilter;

        /// <summary>
        /// Gets or sets the owner of this PDFStream
        /// </summary>
        public override PdfImageReader Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner=value;
                // The owner is only copied into the properties dictionary when it is non-null, so
                // clearing the owner leaves the dictionary's owner unchanged.
                if (owner != null)
                {
                    properties.Owner = owner;
                }
            }
        }

        /// <summary>
        /// Gets or sets the dictionary of this input stream
        /// The dictionary can't be null, also,
        /// if a new dictionary is assigned, the parent and owner are assigned accordingly
        /// </summary>
        public PDFDictionary Properties
        {
            get
            {
                return properties;
            }
            set
            {
                // A null dictionary throws on the next line, so Properties can never become null.
                properties = value;
                properties.Owner = Owner;
                properties.Parent = this;
            }
        }

        /// <summary>
        /// Decodes the stream block and returns a memory stream with the decoded data
        /// </summary>
        /// <returns>A memory stream with the decoded data</returns>
        public MemoryStream DecompressDataStream()
        {
            MemoryStream ret = new MemoryStream();

            //Move to the stream start
            byte[] internalBlock = new byte[memBlockLength];
            ret = new MemoryStream(internalBlock);
            
            // LoadDataFrom must have been called first, otherwise memBlock is null; the raw bytes
            // are copied from Index for Length bytes.
            memBlock.Position = memBlockOffset;
            memBlock.Read(internalBlock, 0, internalBlock.Length);

            // RootFilter stays null unless a non-CODEC filter is reached, for example DCTDecode
            // image data, which is then returned still encoded.
            RootFilter = null;
            //Process each filter with the stream data
            List<IPdfFilter> FilterList = GetFilterList();

            foreach (IPdfFilter filter in FilterList)
            {
                // Filters are applied in the order the Filter entry lists them; each CODEC output
                // becomes the next filter's input.
                if (filter.IsCODEC())
                {
                    MemoryStream ms = new MemoryStream();
                    // Decode reads from the current position, so the stream is rewound to the
                    // start before each pass.
                    ret.Position = 0;
                    filter.Decode(ret, ms);
                    ret.Close();
                    ret = null;
                    ret = ms;
                }
                else
                {
                    RootFilter = filter.ToString();
                    // Filters listed after the first non-CODEC one are never applied.
                    break;
                }
            }

            internalBlock = null;
            return ret;
        }

        private IPdfFilter GetFilter(PDFName pd)
        {
            switch (pd.Value)
            {
                case "FlateDecode":
                    // FlateDecode is created with the argument 5.
                    return new Filters.FlateDecode(5);
                case "CCITTFaxDecode":
                    return new Filters.CCITTFaxDecode();
                case "ASCIIHexDecode":
                    return new Filters.ASCIIHexDecode();
                case "ASCII85Decode":
                    return new Filters.ASCII85Decode();
                case "RunLengthDecode":
                    return new Filters.RunLengthDecode();
                case "JBIG2Decode":
                    // JBIG2 uses one shared instance, whereas every other filter is created fresh
                    // on each call.
                    return Filters.JBIG2Decode.Instance;
                case "DCTDecode":
                    return new Filters.DCTDecode();
                case "LZWDecode":
                    return new Filters.LZWDecode();
                // Unrecognised filter names do not throw here; they map to an Unknown filter that
                // carries the name.
                default: return new Filters.Unknown(pd.Value);
            }
        }

        private List<IPdfFilter> GetFilterList()
        {
            List<IPdfFilter> ret=new List<IPdfFilter>();

            PDFObject pdf=Properties["Filter"];

            if (pdf != null)
            {
                if (pdf is PDFArray)
                {
                    foreach (PDFObject p in (PDFArray)pdf)
                    {
                        // Each array element is cast to PDFName, so an element of any other type
                        // throws InvalidCastException.
                        ret.Add(GetFilter((PDFName)p));
                    }
                }
                else
                {
                    ret.Add(GetFilter((PDFName)pdf));
                }
            }

            return ret;
        }

        /// <summary>
        /// Creates a new PDFStream
        /// </summary>
        public PDFStream()
        {
            properties = new PDFDictionary();
            properties.Parent = this;
            this.PDFObjectType = PDFObjectType.Stream;
        }
        
        public override void LoadDataFrom(byte[] block, int Index, int Length)
        {
            //Store the data for the memory block
			if(block==null)
            {
                throw new Exception("Block buffer is null");
            }
            // The whole block is wrapped; Index and Length mark the stream's slice within it.
            memBlock = new MemoryStream(block);
            memBlockLength = Length;
            memBlockOffset = Index;
        }
    }
}
