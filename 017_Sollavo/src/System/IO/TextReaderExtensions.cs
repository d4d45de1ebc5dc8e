/*
 * Lazily yields a reader's lines until ReadLine returns null. Because this is an iterator, even
 * the null check runs only when enumeration starts.
 */
using System.Collections.Generic;

namespace System.IO
{
    public static class TextReaderExtensions
    {
        public static IEnumerable<string> Lines( this TextReader source )
        {
            if (source is null)
                throw new ArgumentNullException("source");

            string line;

            while ((line = source.ReadLine()) != null)
                yield return line;
        }
    }
}
