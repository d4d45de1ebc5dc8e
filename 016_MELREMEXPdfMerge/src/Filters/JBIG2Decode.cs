using System.IO;

namespace MELREMEX.PdfMerge.Filters
{
    /// <summary>
    /// JBIG2Decode filter class (NOT IMPLEMENTED): the data is kept encoded and the filter name is written
    /// back as it is.
    /// </summary>
    internal class JBIG2Decode : IPdfFilter
    {
        public static readonly JBIG2Decode Instance = new JBIG2Decode();

        public bool IsCODEC() { return false; }
        public void Encode(Stream SourceStream, Stream DestinationStream)
        {
        }
        public void Decode(Stream SourceStream, Stream DestinationStream)
        {
        }
        public override string ToString()
        {
            return FullFilterName();
        }

        public static string FullFilterName()
        {
            return "JBIG2Decode";
        }
    }
}
