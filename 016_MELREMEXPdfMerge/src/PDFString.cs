/*
 * Holds a PDF literal string, without its parentheses. Loading reads a byte range of the source as
 * one char per byte and resolves the escapes. Saving escapes backslash, parentheses, CR and LF,
 * then wraps the text in parentheses.
 */
using System;
using System.IO;
using System.Text;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// A PDF literal string, written as "( ... )" with backslash escapes.
    /// </summary>
    internal class PDFString : PDFObject
    {
        public PDFString()
        {
        }

        public PDFString(string Value)
        {
            this.Value = Value;
        }

        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// Reads the text between the parentheses, resolving \n, \r, \t, \b, \f, escaped
        /// characters, octal codes and escaped line ends.
        /// </summary>
        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            byte[] buffer = new byte[Length];
            // The stream position is restored after the read, so the caller's reading goes on
            // where it was.
            long savedPosition = stream.Position;
            stream.Position = Position;
            stream.Read(buffer, 0, (int)Length);
            stream.Position = savedPosition;

            StringBuilder text = new StringBuilder();
            for (int index = 0; index < buffer.Length; index++)
            {
                char ch = (char)buffer[index];
                // A backslash as the last byte has nothing to escape, so it is kept as it is.
                if (ch != '\\' || index + 1 >= buffer.Length)
                {
                    text.Append(ch);
                    continue;
                }

                // next is consumed here, so the loop moves past both bytes of the escape. An
                // unlisted escape such as \( or \) yields the character itself.
                char next = (char)buffer[++index];
                switch (next)
                {
                    case 'n': text.Append('\n'); break;
                    case 'r': text.Append('\r'); break;
                    case 't': text.Append('\t'); break;
                    case 'b': text.Append('\b'); break;
                    case 'f': text.Append('\f'); break;
                    // A backslash before a line end continues the string: CR, LF or CR LF is
                    // dropped and nothing is appended.
                    case '\r':
                        if (index + 1 < buffer.Length && buffer[index + 1] == '\n')
                            index++;
                        break;
                    case '\n':
                        break;
                    default:
                        if (next >= '0' && next <= '7')
                        {
                            int code = next - '0';
                            // Up to three octal digits are taken, e.g. \101 → 65 ('A'). The mask
                            // keeps one byte, so \777 (511) becomes 255.
                            for (int digits = 1; digits < 3 && index + 1 < buffer.Length && buffer[index + 1] >= '0' && buffer[index + 1] <= '7'; digits++)
                                code = code * 8 + (buffer[++index] - '0');
                            text.Append((char)(code & 0xFF));
                        }
                        else
                            text.Append(next);
                        break;
                }
            }

            Value = text.ToString();
        }

        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            // The backslash is doubled first, so the backslashes added for the other characters
            // are not doubled again. A null value is written as ().
            string escaped = (Value ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", "\\r").Replace("\n", "\\n");
            byte[] data = PDFUtils.GetBytes("(" + escaped + ")");
            stream.Write(data, 0, data.Length);
        }

        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            return new PDFString(Value);
        }

        internal override void Dispose()
        {
        }
    }
}
