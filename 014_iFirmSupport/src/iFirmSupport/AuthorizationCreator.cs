/*
 * Derives a consumer secret: the site URL and API key are joined, hashed with SHA-256 and
 * Base64-encoded, and any character other than letters, digits, spaces or hyphens is removed.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace iFirmSupport
{
    internal static class AuthorizationCreator
    {
        public static string CreateSecret(string SiteURL, string APIKey)
        {
            var removeSpecialCharacters = new Regex("[^a-zA-Z0-9 -]");

            var sha256 = SHA256.Create();
            var encoding = Encoding.Default;

            var key = SiteURL + APIKey;
            var base64Hash = Convert.ToBase64String(sha256.ComputeHash(encoding.GetBytes(key)));
            return removeSpecialCharacters.Replace(base64Hash, string.Empty);
        }
    }
}
