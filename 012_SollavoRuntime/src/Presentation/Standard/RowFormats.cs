/*
 * Specialises FormatSpans for row formats and only supplies the span list it works on, a List
 * created for each instance.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Sollavo.Core.Collections.Spans;

namespace Sollavo.Runtime.Presentation.Standard
{
    class RowFormats : FormatSpans<RowFormat>
    {
        protected override IList<IValueSpan<RowFormat>> InternalSpanList
        {
            [DebuggerStepThrough]
            get { return _spanList; }
        }

        readonly IList<IValueSpan<RowFormat>> _spanList = new List<IValueSpan<RowFormat>>();
    }
}
