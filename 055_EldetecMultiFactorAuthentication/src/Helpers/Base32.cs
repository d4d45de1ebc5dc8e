/*
 * Converts between bytes and unpadded base32 text in the uppercase A–Z, 2–7 alphabet. Encoding
 * packs input bits most significant first into 5-bit digits and looks each digit up in the
 * alphabet. Decoding reads the characters from an unmanaged copy of a SecureString, adds 5 bits
 * per character to a buffer and emits each full byte. The encoder writes no '=' padding and the
 * decoder accepts none, so each reads back what the other writes.
 */
namespace Eldetec.MultiFactorAuthentication.Totp.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;

    /// <summary>
    /// Helper methods for working with base-32 encoded bytes.
    /// </summary>
    public static class Base32
    {
        private const int InByteSize = 8;
        private const int OutByteSize = 5;
        /// <summary>
        /// A digit value 0–31 is its index here, so lowercase input has no match when decoding.
        /// </summary>
        private const string Base32Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        #region Methods

        /// <summary>
        /// Converts an array of bytes to a base-32 string.
        /// </summary>
        /// <param name="bytes">An array of bytes to convert.</param>
        /// <returns>A base-32 <see cref="string"/>.</returns>
        public static string ToBase32String(byte[] bytes)
        {
            // Empty input gives an empty string; a null array throws on the Length access.
            if (bytes.Length == 0)
            {
                return string.Empty;
            }

            // Capacity is 8/5 characters per byte rounded down, e.g. 32 bytes give 51, one fewer
            // than the 52 produced.
            var sb = new StringBuilder(bytes.Length * InByteSize / OutByteSize);
            var byteIndex = 0; var bitIndex = 0;
            var currentByte = (byte)0; var digit = 0;

            while (byteIndex < bytes.Length)
            {
                // Each pass moves the smaller of the bits left in the input byte and the bits
                // still needed for the digit into currentByte.
                var bitsLeftInByte = InByteSize - bitIndex; var bitsLeftInDigit = OutByteSize - digit;
                var remainingBits = Math.Min(bitsLeftInByte, bitsLeftInDigit);
                currentByte <<= remainingBits;
                // The shift puts the next unread bits at the bottom; higher bits picked up with
                // them are dropped by the five-bit mask when the digit completes.
                currentByte |= (byte)(bytes[byteIndex] >> bitsLeftInByte - remainingBits);
                bitIndex += remainingBits;
                if (bitIndex >= InByteSize)
                {
                    byteIndex++;
                    bitIndex = 0;
                }

                digit += remainingBits;
                if (digit >= OutByteSize)
                {
                    currentByte &= (1 << OutByteSize) - 1;
                    sb.Append(Base32Alphabet[currentByte]);
                    digit = 0;
                }
            }

            // A partial last digit is filled on the right with zero bits, e.g. the byte 0xFF gives
            // 11111 then 111 shifted to 11100, so "74", with no padding.
            if (digit > 0)
            {
                currentByte <<= OutByteSize - digit;
                currentByte &= (1 << OutByteSize) - 1;
                sb.Append(Base32Alphabet[currentByte]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts a base-32 encoded SecureString to an array of bytes.
        /// </summary>
        /// <param name="secureString">A base-32 encoded SecureString.</param>
        /// <returns>A byte array.</returns>
        /// <exception cref="ArgumentException">Contains invalid base32 characters.</exception>
        public static byte[] FromBase32SecureString(SecureString secureString)
        {
            if (secureString == null)
            {
                throw new ArgumentNullException(
                    nameof(secureString),
                    "Secure string cannot be null");
            }

            IntPtr unmanagedString = IntPtr.Zero;
            List<byte> bytes = new List<byte>();

            try
            {
                // The finally block zeroes and frees this copy even when an invalid character
                // throws.
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secureString);

                int length = secureString.Length;
                int buffer = 0;
                int bitsInBuffer = 0;

                for (int i = 0; i < length; i++)
                {
                    // Reads UTF-16 code unit i at byte offset i*2.
                    char c = (char)Marshal.ReadInt16(unmanagedString, i * 2);
                    int value = Base32Alphabet.IndexOf(c);

                    if (value < 0)
                    {
                        throw new ArgumentException("Input contains invalid Base32 characters.", nameof(secureString));
                    }

                    // Only the low bitsInBuffer bits are ever read, so bits pushed past the top of
                    // the int do no harm.
                    buffer = (buffer << 5) | (value & 0x1F);
                    bitsInBuffer += 5;

                    // Fewer than eight trailing bits are dropped, e.g. 52 characters give 260
                    // bits, so 32 bytes with 4 bits discarded.
                    while (bitsInBuffer >= 8)
                    {
                        bytes.Add((byte)((buffer >> (bitsInBuffer - 8)) & 0xFF));
                        bitsInBuffer -= 8;
                    }
                }
            }
            finally
            {
                if (unmanagedString != IntPtr.Zero)
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
                }
            }

            return bytes.ToArray();
        }
        #endregion Methods
    }
}
