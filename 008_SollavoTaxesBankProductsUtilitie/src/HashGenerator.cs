/*
 * Returns the SHA-1 digest of a string's UTF-8 bytes as uppercase hexadecimal text.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Sollavo.Taxes.BankProducts.Utilities
{
    #region Hash Generator
    /// <summary>
    /// Hash Generator Class
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class HashGenerator
    {
        public static string GenerateSHA1Hash(string text)
        {

            UTF8Encoding enc = new UTF8Encoding();
            SHA1CryptoServiceProvider sha1CryptoSP = new SHA1CryptoServiceProvider();
            // A null text makes GetBytes throw ArgumentNullException.
            Byte[] toHash = enc.GetBytes(text);

            // BitConverter yields pairs like "0A-1B"; stripping hyphens leaves 40 characters for
            // the 20-byte digest.
            return BitConverter.ToString(sha1CryptoSP.ComputeHash(toHash)).Replace("-", "");

        }
    }
    #endregion
}
