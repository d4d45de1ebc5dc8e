/*
 * Serialisable change to a sequence of spans of T, carrying a cleared flag, integer Start and End
 * bounds, a span count and the span deltas, in that data member order.
 */
using System.Runtime.Serialization;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Presentation.Delta
{
    [DataContract]
    public class SpansDelta<T>
    {
        [DataMember(Order = 1)]
        public bool WasCleared { get; set; }
        [DataMember(Order = 2)]
        public int Start { get; set; }
        [DataMember(Order = 3)]
        public int End { get; set; }
        [DataMember(Order = 4)]
        public int SpanCount { get; set; }
        [DataMember(Order = 5)]
        public SpanDelta<T>[] Spans { get; set; }
    }
}
