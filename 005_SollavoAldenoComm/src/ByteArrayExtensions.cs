/*
 * Hashes a byte array with SHA-256 and returns the digest as uppercase hex, which is 64 characters
 * for any non-null input.
 */
using System.Security.Cryptography;
using System.Text;

namespace Sollavo.Aldeno.Comm
{
    internal static class ByteArrayExtensions
    {
        public static string ComputeHash(this byte[] data)
        {
            // Null gives an empty string instead of an exception, so the Data and ResponseData
            // setters accept null.
            if (data == null)
            {
                return "";
            }

            var sha = new SHA256CryptoServiceProvider();
            data = sha.ComputeHash(data);
            var sb = new StringBuilder();

            foreach (var b in data)
            {
                // Each byte becomes two uppercase hex digits, for example 0x0A becomes "0A".
                sb.Append(b.ToString("x2").ToUpper());
            }

            return sb.ToString();
        }
    }
}
