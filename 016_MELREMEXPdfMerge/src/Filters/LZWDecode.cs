/*
 * Represents the PDF filter named LZWDecode through IPdfFilter: ToString and the static
 * FullFilterName both return that name, and IsCODEC returns false.
 */
using System.IO;

namespace MELREMEX.PdfMerge.Filters
{
    /// <summary>
    /// LZWDecode filter class (NOT IMPLEMENTED)
    /// </summary>
    class LZWDecode : IPdfFilter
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
            return "LZWDecode";
        }
    }

}
