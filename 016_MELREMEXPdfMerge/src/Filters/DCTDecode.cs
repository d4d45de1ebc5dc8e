using System.IO;

namespace MELREMEX.PdfMerge.Filters
{
    /// <summary>
    /// DCTDecode filter class (NOT IMPLEMENTED): the data is kept encoded and the filter name is written
    /// back as it is.
    /// </summary>
    internal class DCTDecode : IPdfFilter
    {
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
            return "DCTDecode";
        }
    }
}
