/*
 * Writes an XDocument to a caller's stream through a StreamWriter, flushing it but leaving the
 * stream open.
 */
namespace System.Xml.Linq
{
    using System.IO;
    public static class XDocumentExtensions
    {
        public static void Save(this XDocument document, Stream stream)
        {
            var writer = new StreamWriter(stream);
            document.Save(writer);
            writer.Flush();
        }
    }
}
