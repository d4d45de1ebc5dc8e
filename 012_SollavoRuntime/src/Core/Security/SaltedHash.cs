/*
 * Turns a password into a salt and hash pair, and checks a password against a stored pair by
 * hashing it again with the same salt.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Sollavo.Core.Security
{
    /// <summary>
    /// A password kept as a random salt and the SHA-256 hash of salt and password, both base64.
    /// </summary>
    public class SaltedHash
    {
        private SaltedHash(string salt, string hash)
        {
            Salt = salt;
            Hash = hash;
        }

        public string Salt { get; }

        public string Hash { get; }

        public static SaltedHash Create(string password)
        {
            // Sixteen random bytes from the cryptographic generator, which base64 turns into a
            // 24-character salt.
            var saltBytes = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(saltBytes);
            string salt = Convert.ToBase64String(saltBytes);
            return new SaltedHash(salt, ComputeHash(salt, password));
        }

        public static SaltedHash Create(string salt, string hash)
        {
            // Rebuilds a stored pair as given, without checking either string.
            return new SaltedHash(salt, hash);
        }

        public bool Verify(string password)
        {
            return ComputeHash(Salt, password) == Hash;
        }

        /// <summary>
        /// The salt's base64 text, not its bytes, is put before the password before UTF-8 encoding;
        /// a null password hashes the same as an empty one.
        /// </summary>
        private static string ComputeHash(string salt, string password)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + (password ?? string.Empty))));
        }
    }
}
