using System;
using System.IO;
using System.Linq;

namespace Sollavo.Core.Serialization
{
    /// <summary>
    /// Writes rows of quoted items, comma separated, to a text writer that the caller owns:
    /// disposing flushes it and leaves it open.
    /// </summary>
    public class CsvWriter : IDisposable
    {
        private readonly TextWriter _writer;

        public CsvWriter(TextWriter writer)
        {
            _writer = writer;
        }

        public void WriteLine(params string[] items)
        {
            _writer.WriteLine(string.Join(",", items.Select(QuotedItem)));
        }

        public void Dispose()
        {
            _writer.Flush();
        }

        /// <summary>
        /// The item in double quotes, inner quotes doubled; a null item is empty.
        /// </summary>
        public static string QuotedItem(string item)
        {
            return item == null ? string.Empty : "\"" + item.Replace("\"", "\"\"") + "\"";
        }
    }
}
