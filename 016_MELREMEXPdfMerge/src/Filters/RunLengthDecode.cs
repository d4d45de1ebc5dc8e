/*
 * Represents the PDF filter named RunLengthDecode through IPdfFilter: ToString and the static
 * FullFilterName both return that name, and IsCODEC returns false.
 */
using System.IO;

namespace MELREMEX.PdfMerge.Filters
{
    /// <summary>
    /// RunLengthDecode filter class (NOT IMPLEMENTED)
    /// </summary>
    class RunLengthDecode : IPdfFilter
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
            return "RunLengthDecode";
        }
    }
}
