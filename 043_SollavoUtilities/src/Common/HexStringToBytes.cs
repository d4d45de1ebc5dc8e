using System;
using System.Text;

namespace Sollavo.Utilities.Common
{
    /// <summary>
    /// Converts strings of hexadecimal characters to byte arrays and byte arrays to strings of
    /// hexadecimal characters.  For example, one byte with a value of 0x01 is represented by the
    /// hexadecimal string "01".
    /// </summary>
    public static class HexStringToBytes
    {
        /// <summary>
        /// Perform the conversion
        /// </summary>
        /// <param name="hex">The hexadecimal string</param>
        /// <returns>The decimal array of byte characters to be converted</returns>
        public static byte[] ToByteArray(string hex)
        {
            // An odd-length string is padded with a trailing '0', so "ABC" becomes "ABC0" and
            // yields the bytes 0xAB, 0xC0.
            if (hex.Length % 2 == 1)
            {
                // If we have an odd number of characters we pad with a trailing '0' because each byte
                // is two hexadecimal characters

                hex += '0';
            }

            int numChars = hex.Length;

            byte[] bytes = new byte[numChars / 2];
            
            for (int i = 0; i < numChars; i += 2)
            {
                // Each pair of characters is parsed as base 16; a character outside 0-9, A-F or
                // a-f makes Convert throw.
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }

            return bytes;
        }

        /// <summary>
        /// Converts the given byte array to hex
        /// </summary>
        /// <param name="bytes">The byte array</param>
        /// <returns>The string, as hex</returns>
        public static string ToHexString(byte[] bytes)
        {
            // Null and empty input both give an empty string.
            if (bytes == null || bytes.Length == 0)
                return string.Empty;

            // Two hex characters per byte, so the capacity is exactly twice the byte count.
            var sb = new StringBuilder(bytes.Length << 1);
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2"));

            return sb.ToString();
        }
    }
}
