using System.Collections.Generic;
using Sollavo.Core.Collections.Spans;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Spans of formats over positions (rows, columns or characters); start and end are both
    /// inclusive.
    /// </summary>
    public interface IFormatSpans<TFormat> : ISpans<TFormat>
    {
        void ApplyFormat(int start, int end, TFormat format);

        TFormat GetCombinedFormat(int start, int end);

        /// <summary>
        /// The format of each position from start to end; an end of -1 means to the last span.
        /// Rows and columns count from 1, where a sheet's formats start.
        /// </summary>
        IEnumerable<TFormat> GetFormats(int start = 1, int end = -1);
    }
}
