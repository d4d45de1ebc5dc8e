using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// A page of the document: its indirect object and the page dictionary inside it.
    /// </summary>
    public sealed class PdfPage
    {
        /// <summary>
        /// Creates a new empty US Letter page under the given Pages node.
        /// </summary>
        internal PdfPage(PdfDocument Owner, PDFIndirectObject ParentPages)
        {
            PageObject = Owner.CreateNewUniqueIndirectObject();
            PDFDictionary page = new PDFDictionary();
            PageObject.InnerPDFObject = page;
            page["Type"] = "Page";
            page["Parent"] = ParentPages;
            page["MediaBox"] = new PdfRectangle(0, 0, 612, 792);
            page["Resources"] = new PDFDictionary();
        }

        internal PdfPage(PDFIndirectObject PageObject)
        {
            this.PageObject = PageObject;
        }

        internal PDFIndirectObject PageObject { get; private set; }

        internal PDFDictionary PageDictionary
        {
            get { return PageObject.InnerPDFObject as PDFDictionary; }
        }

        /// <summary>
        /// The page's size, inherited from the Pages nodes above it when the page has none.
        /// </summary>
        public PdfRectangle MediaBox
        {
            get { return (PdfRectangle)GetInheritablePageObject(PageDictionary, "MediaBox"); }
        }

        /// <summary>
        /// The text the page's content shows, one word for each text operator (Tj, TJ, ' and "),
        /// in content order.
        /// </summary>
        public List<PdfWord> ExtractText(double DpiX, double DpiY)
        {
            List<PdfWord> words = new List<PdfWord>();

            PdfPageParser parser = new PdfPageParser(new StreamReader(ReadContents(), Encoding.GetEncoding(28591)));
            List<object> command;
            while ((command = parser.LoadNextCommand()) != null)
            {
                string op = command[command.Count - 1] as string;
                switch (op)
                {
                    case "'":
                    case "\"":
                        words.Add(new PdfWord(ShownText((string)command[command.Count - 2])));
                        break;
                    case "Tj":
                    case "TJ":
                        words.Add(new PdfWord(ShownText((string)command[0])));
                        break;
                }
            }
            return words;
        }

        /// <summary>
        /// The page's content streams, decoded and joined.
        /// </summary>
        private Stream ReadContents()
        {
            MemoryStream contents = new MemoryStream();
            PDFObject value = PDFUtils.SolveIndirection(PageDictionary["Contents"]);
            List<PDFObject> streams = new List<PDFObject>();
            if (value is PDFArray)
                foreach (PDFObject item in (PDFArray)value)
                    streams.Add(PDFUtils.SolveIndirection(item));
            else
                streams.Add(value);

            foreach (PDFObject item in streams)
            {
                PDFStream stream = item as PDFStream;
                if (stream == null)
                    continue;
                PdfStreamInstance instance = stream.CreateWritableStreamInstance();
                instance.Stream.Position = 0;
                PDFUtils.CopyStream(instance.Stream, contents);
                contents.WriteByte((byte)'\n');
                instance.Dispose();
            }
            contents.Position = 0;
            return contents;
        }

        /// <summary>
        /// The text of a string operand "( ... )", or of the strings of an array operand
        /// "[( ... ) n ( ... )]".
        /// </summary>
        private static string ShownText(string Operand)
        {
            StringBuilder text = new StringBuilder();
            int index = 0;
            while ((index = Operand.IndexOf('(', index)) >= 0)
            {
                int end = index + 1, depth = 0;
                while (end < Operand.Length && (Operand[end] != ')' || depth > 0))
                {
                    if (Operand[end] == '\\')
                        end++;
                    else if (Operand[end] == '(')
                        depth++;
                    else if (Operand[end] == ')')
                        depth--;
                    end++;
                }
                PDFString part = new PDFString();
                part.LoadObjectFromStream(new MemoryStream(PDFUtils.GetBytes(Operand.Substring(index + 1, end - index - 1))));
                text.Append(part.Value);
                index = end;
            }
            return text.ToString();
        }

        /// <summary>
        /// The entry of the page, else of the nearest Pages node above it that has it; null when
        /// none has it.
        /// </summary>
        internal static PDFObject GetInheritablePageObject(PDFDictionary Page, string Name)
        {
            while (Page != null)
            {
                PDFObject value = Page[Name];
                if (value != null)
                    return value;
                Page = PDFUtils.SolveIndirection(Page["Parent"]) as PDFDictionary;
            }
            return null;
        }
    }
}
