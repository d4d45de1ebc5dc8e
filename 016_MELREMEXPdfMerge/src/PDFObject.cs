using System;
using System.IO;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Base of every PDF object of the document model. Plain values convert to and from it: a
    /// string is a name, a number is numeric, bytes are hex data.
    /// </summary>
    public abstract class PDFObject
    {
        /// <summary>
        /// Scratch slot of the reader: an open container keeps the objects read into it here.
        /// </summary>
        internal object Tag { get; set; }

        internal abstract void LoadObjectFromStream(Stream stream, long Position, long Length);

        internal abstract void SaveObjectToStream(Stream stream, PDFObject Caller);

        internal abstract PDFObject Clone(PdfDocument NewOwner);

        internal abstract void Dispose();

        /// <summary>
        /// Loads the object from the whole of a token stream.
        /// </summary>
        internal void LoadObjectFromStream(Stream stream)
        {
            LoadObjectFromStream(stream, 0, stream.Length);
        }

        public static implicit operator PDFObject(string Value)
        {
            return Value == null ? null : new PDFName(Value);
        }

        public static implicit operator PDFObject(double Value)
        {
            return new PDFNumeric(Value);
        }

        public static implicit operator PDFObject(byte[] Value)
        {
            return Value == null ? null : new PDFHexData(Value);
        }

        /// <summary>
        /// The text of a name or string object, null for any other object.
        /// </summary>
        public static explicit operator string(PDFObject Value)
        {
            Value = PDFUtils.SolveIndirection(Value);
            if (Value is PDFName)
                return ((PDFName)Value).Value;
            if (Value is PDFString)
                return ((PDFString)Value).Value;
            return null;
        }

        public static explicit operator double(PDFObject Value)
        {
            return ((PDFNumeric)PDFUtils.SolveIndirection(Value)).Value;
        }

        public static explicit operator float(PDFObject Value)
        {
            return (float)(double)Value;
        }

        /// <summary>
        /// Compares a name or string object with a text; compared with null it tells whether the
        /// object itself is null.
        /// </summary>
        public static bool operator ==(PDFObject Value, string Text)
        {
            if (Text == null)
                return ReferenceEquals(Value, null);
            return (string)Value == Text;
        }

        public static bool operator !=(PDFObject Value, string Text)
        {
            return !(Value == Text);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
