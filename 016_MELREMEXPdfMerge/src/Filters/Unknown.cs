/*
 * Stands in for a filter name that has no codec. IsCODEC reports false, and Encode and Decode
 * leave both streams untouched. As a result, PDFStream keeps such a filter in its chain as a name
 * only, and ToString hands that name back for /Filter.
 */
using System.IO;
using MELREMEX.PdfMerge.Images;

namespace MELREMEX.PdfMerge.Filters
{
    class Unknown : IPdfFilter
    {
        private string filterName;

        public Unknown(string FilterName)
        {
            filterName = FilterName;
        }

        private Unknown()
        {
            filterName = "UnknownDecode";
        }

        public bool IsCODEC()
        {
            return false;
        }

        public void Encode(Stream SourceStream, Stream DestinationStream)
        {
            return;
        }

        public void Decode(Stream SourceStream, Stream DestinationStream)
        {
            return;
        }

        public override string ToString()
        {
            return filterName;
        }

        public static string FullFilterName()
        {
            return "UNKNOWN";
        }
    }
}
