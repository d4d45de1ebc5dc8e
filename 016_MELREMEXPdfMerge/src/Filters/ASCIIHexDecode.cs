/*
 * Converts bytes to and from the ASCIIHex form of PDF stream data. Encoding writes each byte as
 * two uppercase hex digits and then a closing '>'. Decoding pairs up hex digits until it meets '>'
 * or the end of the source.
 */
using System.IO;

namespace MELREMEX.PdfMerge.Filters
{
    /// <summary>
    /// ASCIIHexDecode filter class: two hexadecimal digits a byte, ended by '&gt;'.
    /// </summary>
    internal class ASCIIHexDecode : IPdfFilter
    {
        public bool IsCODEC() { return true; }

        public void Encode(Stream SourceStream, Stream DestinationStream)
        {
            int b;
            while ((b = SourceStream.ReadByte()) >= 0)
            {
                // X2 always gives two digits, e.g. 10 → "0A" and 255 → "FF", so exactly two bytes
                // are written for each source byte.
                byte[] hex = PDFUtils.GetBytes(b.ToString("X2"));
                DestinationStream.Write(hex, 0, 2);
            }
            DestinationStream.WriteByte((byte)'>');
        }

        /// <summary>
        /// White space is skipped; an odd last digit is taken as followed by 0.
        /// </summary>
        public void Decode(Stream SourceStream, Stream DestinationStream)
        {
            int b, high = -1;
            while ((b = SourceStream.ReadByte()) >= 0 && b != '>')
            {
                // Any byte other than 0-9, A-F or a-f gets -1 and is dropped, not only white
                // space.
                int digit = b >= '0' && b <= '9' ? b - '0' : b >= 'A' && b <= 'F' ? b - 'A' + 10 : b >= 'a' && b <= 'f' ? b - 'a' + 10 : -1;
                if (digit < 0)
                    continue;
                if (high < 0)
                    high = digit;
                else
                {
                    // For example, "4a" gives high=4 and digit=10, so the byte written is 4*16+10
                    // = 74 (0x4A).
                    DestinationStream.WriteByte((byte)(high * 16 + digit));
                    high = -1;
                }
            }
            if (high >= 0)
                DestinationStream.WriteByte((byte)(high * 16));
        }

        public override string ToString()
        {
            return FullFilterName();
        }

        public static string FullFilterName()
        {
            return "ASCIIHexDecode";
        }
    }
}
