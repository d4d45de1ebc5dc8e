using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Collections.Spans
{
    /// <summary>
    /// Spans kept in order in the list a subclass supplies. Setting a span cuts the spans it
    /// covers, and neighbours whose values can be combined are joined into one span.
    /// </summary>
    public abstract class SpanList<T> : ISpans<T>
    {
        protected abstract IList<IValueSpan<T>> InternalSpanList { get; }

        /// <summary>
        /// Whether two touching spans with these values become one span.
        /// </summary>
        protected abstract bool CanCombineItems(T value1, T value2);

        protected abstract IValueSpan<T> CreateSpan(int start, int length, T value);

        public int Start
        {
            get { return InternalSpanList.Count == 0 ? 0 : InternalSpanList[0].Start; }
        }

        /// <summary>
        /// The last position covered, -1 when there is no span.
        /// </summary>
        public int End
        {
            get { return InternalSpanList.Count == 0 ? -1 : InternalSpanList[InternalSpanList.Count - 1].End; }
        }

        public int SpanCount
        {
            get { return InternalSpanList.Count; }
        }

        public IEnumerable<IValueSpan<T>> Spans
        {
            get { return InternalSpanList; }
        }

        public void Clear()
        {
            InternalSpanList.Clear();
        }

        public void SetSpan(int start, int length, T value)
        {
            if (length <= 0)
                return;
            // In long, so that a span up to int.MaxValue does not overflow.
            long end = (long)start + length - 1;
            var list = InternalSpanList;
            int index = 0;
            while (index < list.Count && list[index].End < start)
                index++;

            var pieces = new List<IValueSpan<T>>();
            while (index < list.Count && list[index].Start <= end)
            {
                var cut = list[index];
                list.RemoveAt(index);
                if (cut.Start < start)
                    pieces.Add(CreateSpan(cut.Start, start - cut.Start, cut.Value));
                if (cut.End > end)
                    pieces.Add(CreateSpan((int)(end + 1), (int)(cut.End - end), cut.Value));
            }

            var left = pieces.FirstOrDefault(p => p.Start < start);
            var right = pieces.FirstOrDefault(p => p.Start > end);
            if (left != null)
                list.Insert(index++, left);
            list.Insert(index, CreateSpan(start, length, value));
            if (right != null)
                list.Insert(index + 1, right);

            CombineAt(index);
            if (index > 0)
                CombineAt(index - 1);
        }

        /// <summary>
        /// Makes the spans cover positions Start to length - 1: spans after are dropped, the last
        /// one is cut or stretched. The first position stays covered, so an empty text keeps its
        /// format.
        /// </summary>
        public void SetLength(int length)
        {
            var list = InternalSpanList;
            if (list.Count == 0)
                return;
            int end = Math.Max(length - 1, list[0].Start);
            while (list.Count > 1 && list[list.Count - 1].Start > end)
                list.RemoveAt(list.Count - 1);
            var last = list[list.Count - 1];
            if (last.End != end)
                list[list.Count - 1] = CreateSpan(last.Start, end - last.Start + 1, last.Value);
        }

        /// <summary>
        /// Makes room for count positions inserted at position: the span holding position (or,
        /// at the end of a span with nothing after it, the span ending just before) grows by
        /// count, and every span after it moves right by count.
        /// </summary>
        public void InsertAndExtendSpan(int position, int count)
        {
            var list = InternalSpanList;
            for (int index = 0; index < list.Count; index++)
            {
                var span = list[index];
                if (span.Start > position)
                    list[index] = CreateSpan(span.Start + count, span.Length, span.Value);
                else if (span.End >= position || (span.End == position - 1 && (index + 1 == list.Count || list[index + 1].Start > position)))
                    list[index] = CreateSpan(span.Start, span.Length + count, span.Value);
            }
        }

        /// <summary>
        /// Joins the span at index with the next one when they touch and their values combine.
        /// </summary>
        private void CombineAt(int index)
        {
            var list = InternalSpanList;
            if (index < 0 || index + 1 >= list.Count)
                return;
            var first = list[index];
            var second = list[index + 1];
            if ((long)first.End + 1 != second.Start || !CanCombineItems(first.Value, second.Value))
                return;
            list.RemoveAt(index + 1);
            list[index] = CreateSpan(first.Start, second.End - first.Start + 1, first.Value);
        }
    }
}
