using System;
using System.Linq;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.DataModel.Serialization;

namespace Sollavo.Core.Collections.Serialization
{
    /// <summary>
    /// Span lists and item providers on a value stream: a count, then each span or item in
    /// order, its value written and read by the caller's delegate.
    /// </summary>
    public static class CollectionStreamExtensions
    {
        /// <summary>
        /// Writes the span count, then each span's start and end (inclusive) and its value.
        /// </summary>
        public static void Write<T>(this IStreamWriter<CalcValue> writer, ISpans<T> spans, Action<IStreamWriter<CalcValue>, T> writeValue)
        {
            var list = spans.Spans.ToList();
            writer.Write(list.Count);
            foreach (var span in list)
            {
                writer.Write(span.Start);
                writer.Write(span.End);
                writeValue(writer, span.Value);
            }
        }

        /// <summary>
        /// Reads what Write wrote: readSpan gets each span's start and end and reads its value.
        /// </summary>
        public static void ReadSpans(this IStreamReader<CalcValue> reader, Action<IStreamReader<CalcValue>, int, int> readSpan)
        {
            int count = reader.ReadInt();
            for (int i = 0; i < count; i++)
            {
                int start = reader.ReadInt();
                int end = reader.ReadInt();
                readSpan(reader, start, end);
            }
        }

        /// <summary>
        /// Writes the count, then each item in key order; writeItem writes its key too.
        /// </summary>
        public static void Write<TKey, TItem>(this IStreamWriter<CalcValue> writer, IItemProvider<TKey, TItem> items, Action<IStreamWriter<CalcValue>, TItem> writeItem)
        {
            var list = items.SortedItems.ToList();
            writer.Write(list.Count);
            foreach (var item in list)
                writeItem(writer, item);
        }

        /// <summary>
        /// Reads what Write wrote: readItem reads one item's key and fills the item in the provider.
        /// </summary>
        public static void Read<TKey, TItem>(this IStreamReader<CalcValue> reader, IItemProvider<TKey, TItem> items, Action<IStreamReader<CalcValue>, IItemProvider<TKey, TItem>> readItem)
        {
            int count = reader.ReadInt();
            for (int i = 0; i < count; i++)
                readItem(reader, items);
        }
    }
}
