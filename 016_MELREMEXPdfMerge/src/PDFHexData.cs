/*
 * Stores the decoded bytes of a PDF hexadecimal string and converts between those bytes and hex
 * digits. MarkStart and MarkEnd record where the digits sit in the source buffer or in the output
 * stream.
 */
using System;
using System.Text;
using System.IO;

namespace MELREMEX.PdfMerge
{
    class PDFHexData : PDFObject
    {
        internal long MarkStart, MarkEnd;
        public PDFHexData()
        {
            MarkEnd=MarkStart = 0;
        }
        public PDFHexData(Byte[] Value)
        {
            MarkEnd = MarkStart = 0;
            this.Value = Value;
        }
        public Byte[] Value { get; set; }

        /// <summary>
        /// Reads Length digit bytes from Position and then restores the stream's position. The
        /// count must be even, which the loader ensures by padding. Pairs decode in base 16, so
        /// 'A1B0' gives 0xA1 and 0xB0, and any bad digit throws with the raw text.
        /// </summary>
        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            Byte[] buff = new Byte[Length];

            long iMarkS = stream.Position;
            stream.Position = Position;

            stream.Read(buff, 0, (int)Length);
            stream.Position = iMarkS;

            if (Length % 2 != 0)
                throw new Exception("Invalid block, it has to be even number of bytes");

            this.MarkEnd = this.MarkStart + Length;

            Byte[] Value = new Byte[Length / 2];

            try {

                string s;
                for (int j = 0; j < Length; j += 2)
                {
                    s = (char)buff[j] + "" + (char)buff[j + 1];
                    Value[j / 2] = (byte)Convert.ToInt32(s, 16);
                }
                this.Value = Value;
            }
            catch {
                throw new Exception("Error loading hexadecimal string: [" + PDFUtils.GetString(buff, 0, (int)Length) + "]");
            }
        }

        /// <summary>
        /// Each byte is written as two uppercase digits between angle brackets, so 0x0F becomes
        /// '&lt;0F&gt;'; MarkStart and MarkEnd cover the digits only.
        /// </summary>
        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            stream.WriteByte((byte)'<');

            MarkStart = stream.Position;
            for (int i = 0; i < Value.Length; i++)
            {
                string s = Value[i].ToString("X2");
                stream.WriteByte((byte)s[0]);
                stream.WriteByte((byte)s[1]);
            }
            MarkEnd = stream.Position;

            stream.WriteByte((byte)'>');
        }

        /// <summary>
        /// The copy shares the same Value array, and its marks start at 0.
        /// </summary>
        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            PDFHexData v = new PDFHexData(this.Value);

            return v;
        }


        internal override void Dispose()
        {
            Value = null;
        }

    }
}
