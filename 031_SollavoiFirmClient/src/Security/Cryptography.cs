/*
 * Encrypts and decrypts strings with AES, using a key derived from a password by
 * Rfc2898DeriveBytes. Encryption writes a random salt, the IV and the ciphertext into one Base64
 * string, and decryption reads them back in that order. Both sides must therefore use the same
 * password and the same salt size.
 */
namespace Sollavo.iFirm.Client.Security
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public class Cryptography : ICryptography
    {
        private readonly string _password;
        private readonly int _saltSize;

        public Cryptography(string password, int saltSize = 8)
        {
            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentException("password is null or empty.", nameof(password));
            }

            _saltSize = saltSize;
            _password = password;
        }

        public string DecryptString(string cipherText)
        {
            var input = Convert.FromBase64String(cipherText);

            using (var alg = Aes.Create())
            using (var msInput = new MemoryStream(input))
            {
                var salt = new byte[_saltSize];
                // With the default salt size of 8, the first 8 bytes are salt, the next 16 bytes
                // (a 128-bit AES block) are the IV, and the rest is ciphertext.
                var iv = new byte[alg.BlockSize / 8];

                msInput.Read(salt, 0, salt.Length);
                msInput.Read(iv, 0, iv.Length);

                alg.IV = iv;
                using (var rfc = new Rfc2898DeriveBytes(_password, salt))
                {
                    alg.Key = rfc.GetBytes(alg.KeySize / 8);

                    using (var cryptoStream = new CryptoStream(msInput, alg.CreateDecryptor(), CryptoStreamMode.Read))
                    using (var reader = new StreamReader(cryptoStream, Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        public string EncryptString(string plainText)
        {
            using (var rfc = new Rfc2898DeriveBytes(_password, _saltSize))
            using (var output = new MemoryStream())
            using (var alg = Aes.Create())
            {
                alg.Key = rfc.GetBytes(alg.KeySize / 8);
                // The IV is taken from the same derived byte stream, after the key bytes. It is
                // stored in the output, so decryption reads it rather than deriving it.
                alg.IV = rfc.GetBytes(alg.BlockSize / 8);

                output.Write(rfc.Salt, 0, rfc.Salt.Length);
                output.Write(alg.IV, 0, alg.IV.Length);

                using (var cryptoStream = new CryptoStream(output, alg.CreateEncryptor(), CryptoStreamMode.Write))
                using (var writer = new StreamWriter(cryptoStream, Encoding.UTF8))
                {
                    writer.Write(plainText);
                }

                // The array is read only after the writer and the CryptoStream have been disposed,
                // which flushes the final padded block; MemoryStream.ToArray still works after the
                // stream is closed.
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
