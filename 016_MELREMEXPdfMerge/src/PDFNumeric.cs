/*
 * Holds a PDF number as a double. It parses the number from a byte range of the source stream
 * using the invariant culture. It writes the number back as a whole number, or with up to six
 * decimals when it has a fraction.
 */
using System;
using System.Globalization;
using System.IO;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// A PDF number; integers and reals alike are held as a double and written without a
    /// fraction when they have none.
    /// </summary>
    internal class PDFNumeric : PDFObject
    {
        public PDFNumeric()
        {
        }

        public PDFNumeric(double Value)
        {
            this.Value = Value;
        }

        public double Value { get; set; }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            byte[] buffer = new byte[Length];
            // The caller's stream position is saved and restored, so loading leaves the reader
            // where it was.
            long savedPosition = stream.Position;
            stream.Position = Position;
            stream.Read(buffer, 0, (int)Length);
            stream.Position = savedPosition;

            string text = PDFUtils.GetString(buffer, 0, (int)Length);
            double value;
            // The Float style accepts a sign, a decimal point and an exponent. The invariant
            // culture keeps '.' as the decimal separator whatever the machine's locale.
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new Exception("Invalid number: [" + text + "]");
            Value = value;
        }

        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            // For example, 3.0 → "3", -2.0 → "-2", 2.5 → "2.5" and 1/3 → "0.333333", since
            // trailing zeros after the sixth decimal are cut.
            string text = Value == Math.Floor(Value) ? ((long)Value).ToString(CultureInfo.InvariantCulture) : Value.ToString("0.######", CultureInfo.InvariantCulture);
            byte[] data = PDFUtils.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            return new PDFNumeric(Value);
        }

        internal override void Dispose()
        {
        }
    }
}
