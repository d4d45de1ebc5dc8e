/*
 * Identifies the ASCII85Decode stream filter through IPdfFilter; IsCODEC reports false.
 */
#region Using Directives

using System.IO;

#endregion

namespace MELREMEX.PdfMerge.Filters
{
    internal class ASCII85Decode : IPdfFilter
    {
        public bool IsCODEC()
        {
            return false;
        }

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

        /// <summary>
        /// Static so the filter name can be had without an instance; ToString returns this same
        /// text.
        /// </summary>
        public static string FullFilterName()
        {
            return "ASCII85Decode";
        }
    }
}
