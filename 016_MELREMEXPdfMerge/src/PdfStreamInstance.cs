using System.Collections.Generic;
using System.IO;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Represents a writable stream instance
    /// 
    /// Part of PDFStream save mechanism.
    /// Used when getting a writable instance stream to a PDF file.
    /// 
    /// When instance is no longer needed, Dispose() function should be called
    /// </summary>
    public class PdfStreamInstance
    {
        private SliceStream stream;
        /// <summary>
        /// Gets writable Stream of this instance
        /// </summary>
        public SliceStream Stream { get { return stream; } }

        private System.Collections.Generic.List<string> filters;
        private System.Collections.Generic.List<string> appendFilters;

        public PdfStreamInstance(Stream Stream, long Begin, long End)
        {
            filters = new List<string>();
            appendFilters = new List<string>();
            // Only the [Begin, End) range of the underlying stream is exposed; the underlying
            // stream is not closed by Dispose.
            stream = new SliceStream(Stream, Begin, End);
        }

        /// <summary>
        /// Gets list of filter names that should be applied to stream
        /// </summary>
        public System.Collections.Generic.List<string> Filters { get { return filters; } }
        /// <summary>
        /// Gets list of filter names applied to stream in a reverse order
        /// These filters should be applied after filters listed in Filters list
        /// 
        /// Presents different functions than Filters list, because not all filters
        /// can be used at the end of the chain.
        /// </summary>
        public System.Collections.Generic.List<string> AppendFilters { get { return appendFilters; } }

        /// <summary>
        /// Safe to call more than once; after the first call the lists are null.
        /// </summary>
        public void Dispose()
        {
            if (stream == null)
                return;
            stream = null;
            filters.Clear();
            filters = null;
            appendFilters.Clear();
            appendFilters = null;
        }
    }
}
