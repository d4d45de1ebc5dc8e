using System;

namespace FenteDor.LorviLin.JFileEncryption
{
    internal static class PassphraseBuilder
    {
        /// <summary>
        /// Scrambles passphrase data to produce a passphrase.
        /// </summary>
        /// <param name="byteData">Byte buffer to scramble and convert to a passphrase.</param>
        /// <param name="startPos">Index of the first element in <paramref name="byteData"/> to scramble and convert.</param>
        /// <param name="length">Index up to which elements in <paramref name="byteData"/> are scrambled and converted.</param>
        /// <returns>A string representing the passphrase made from the given data.</returns>
        public static string GetPhrase(byte[] byteData, int startPos, int length) 
        {
            // scramble each byte with its index
            for (int ii = startPos; ii < length; ii++)
            {
                // Modifies the caller's array in place. The XOR uses the absolute index, and
                // length is an end index, so a nonzero startPos changes both the bytes and how
                // many are produced.
                byteData[ii] = (byte)(byteData[ii] ^ ii);
            }

            // turn the bytes into a string
            var builder = new System.Text.StringBuilder();
            for (int i = startPos; i < length; i++)
            {
                // Example: byte 0x31 at index 1 becomes 0x30, written "30".
                builder.Append(byteData[i].ToString("X2"));
            }
            return builder.ToString();
        }
    }
}
