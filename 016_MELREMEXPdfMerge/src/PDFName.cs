/*
 * Holds a PDF name as plain text and converts it to and from its written form. Loading reads a
 * byte range from a stream and turns each #XX escape into one character. Saving escapes the
 * special characters back to #XX and writes them after a leading slash, or writes the null
 * constant when the text is null or empty. Hashing and equality use only the text, and a plain
 * string with the same text compares equal, so a name can match a string key.
 */
using System;
using System.IO;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Represents a PDF Name object
    /// Names are written with a leading slash, and special characters are escaped as #XX hexadecimal codes
    /// </summary>
    internal class PDFName : PDFObject
    {
        /// <summary>
        /// '#' must stay first: the later replacements insert '#' characters, and escaping '#'
        /// after them would escape those too.
        /// </summary>
        private static char[] specialChars = { '#', '\\', '(', ')', '\n', '\r', '\t', '\b', '\f', '<', '>', '[', ']', '{', '}', '/', '%', ' ', '\0' };

        public override int GetHashCode()
        {
            if (Value == null) return 0;

            return Value.GetHashCode();
        }

        /// <summary>
        /// A name whose text is null equals nothing, not even another name with null text.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (Value == null || obj == null) return false;

            if (!(obj is string) && !(obj is PDFName)) return false;

            if (obj is string)
            {
                return Value.Equals(obj);
            }

            return Value.Equals(((PDFName)obj).Value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Creates a new empty name
        /// </summary>
        public PDFName()
        {
            Value = null;
        }

        /// <summary>
        /// Creates a new name with the specified value
        /// </summary>
        /// <param name="Value">The name text, without the leading slash</param>
        public PDFName(string Value)
        {
            this.Value = Value;
        }

        /// <summary>
        /// Gets the text of the name
        /// </summary>
        public string Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads Length bytes at Position and then puts the stream position back. Each byte becomes
        /// one char directly, so "A#20B" decodes to "A B". A '#' with fewer than two bytes after
        /// it, as in "A#2", throws.
        /// </summary>
        internal override void LoadObjectFromStream(Stream stream, long Position, long Length)
        {
            byte[] buffer = new byte[Length];
            long savedPosition = stream.Position;
            stream.Position = Position;
            stream.Read(buffer, 0, (int)Length);
            stream.Position = savedPosition;

            string name = "";

            for (int index = 0; index < Length; index++)
            {
                if (buffer[index] != (byte)'#')
                {
                    name += (char)buffer[index];
                    continue;
                }

                if (index + 2 >= Length)
                {
                    throw new Exception("Name format is not valid, two hexadecimal characters expected after # character, but EOS found: [" + PDFUtils.GetString(buffer, 0, (int)Length) + "]");
                }

                // Convert.ToByte with base 16 accepts the 0x prefix. A pair that is not hex, such
                // as "#G1", throws and is rethrown with the whole name.
                string hex = "0x";
                hex += (char)buffer[index + 1];
                hex += (char)buffer[index + 2];
                index += 2;

                try
                {
                    name += (char)Convert.ToByte(hex, 16);
                }
                catch
                {
                    throw new Exception("Error in name format, two hexadecimal chars expected after # character: [" + PDFUtils.GetString(buffer, 0, (int)Length) + "]");
                }
            }

            Value = name;
        }

        private byte[] SaveDataTo()
        {
            if (Value == null) return null;

            string escaped = Value;
            if (escaped.Length <= 0) return null;

            for (int index = 0; index < specialChars.Length; index++)
            {
                // Each special character becomes '#' plus two uppercase hex digits, so a space
                // becomes "#20" and '/' becomes "#2F".
                escaped = escaped.Replace(specialChars[index].ToString(), "#" + ((byte)specialChars[index]).ToString("X2").Replace("0X", ""));
            }

            return PDFUtils.GetBytes(escaped);
        }

        internal override void SaveObjectToStream(Stream stream, PDFObject Caller)
        {
            byte[] data = SaveDataTo();

            if (data != null)
            {
                stream.WriteByte((byte)'/');
                stream.Write(data, 0, data.Length);
                return;
            }

            stream.Write(PDFConsts.NULL, 0, PDFConsts.NULL.Length);
        }

        /// <summary>
        /// Returns this same instance, so the source and the new owner share one name object.
        /// </summary>
        internal override PDFObject Clone(PdfDocument NewOwner)
        {
            return this;
        }

        internal override void Dispose()
        {
        }
    }
}
