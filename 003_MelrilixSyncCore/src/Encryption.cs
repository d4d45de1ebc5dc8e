/*
 * Encrypts and decrypts byte arrays with Rijndael, using a key and IV that are generated once and
 * then kept in machine-level isolated storage. Encrypt writes the ciphertext into a caller's file
 * stream, and Decrypt turns a byte array back into plaintext. Both call GetSetKeys before building
 * their transform. The first call saves the pair that Rijndael.Create generated, and later calls
 * load the saved pair in its place, so data written in one run can be read in another.
 */
namespace Melrilix.SyncCore
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Handles Encryption and Decryption for Rijndael
    /// </summary>
    public class Encryption : IEncryption
    {
        /// <summary>
        /// Encrypts the data stream using the key
        /// </summary>
        /// <param name="fs">Filestream containing the Data to Encrypt</param>
        /// <param name="input">data to encrypt</param>
        public void Encrypt(FileStream fs, byte[] input)
        {
            using (Rijndael alg = Rijndael.Create())
            {
                // This must run before CreateEncryptor, because the transform uses whatever Key
                // and IV the algorithm holds at that point.
                this.GetSetKeys(alg);

                // Zero padding is reversed in Decrypt by trimming trailing zero bytes, so
                // plaintext that itself ends in '\0' loses those bytes.
                alg.Padding = PaddingMode.Zeros;

                ICryptoTransform encryptor = alg.CreateEncryptor(alg.Key, alg.IV);

                // Disposing the CryptoStream writes the final padded block and also closes fs, so
                // the caller cannot write to that stream afterwards.
                using (CryptoStream csEncrypt = new CryptoStream(fs, encryptor, CryptoStreamMode.Write))
                {
                    csEncrypt.Write(input, 0, input.Length);
                }
            }
        }

        /// <summary>
        /// Decrypts the input data stream using the key
        /// </summary>
        /// <param name="input">data to decrypt</param>
        /// <returns>decrypted data</returns>
        public byte[] Decrypt(byte[] input)
        {
            using (Rijndael alg = Rijndael.Create())
            {
                this.GetSetKeys(alg);

                // This has to match the Zeros padding set in Encrypt, or the final block would not
                // decrypt to the same bytes.
                alg.Padding = PaddingMode.Zeros;

                ICryptoTransform decryptor = alg.CreateDecryptor(alg.Key, alg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(input))
                {
                    using (MemoryStream output = new MemoryStream())
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            // The stream is read in chunks of 1024 bytes until Read returns 0,
                            // because a single Read call may return fewer bytes than remain.
                            byte[] data = new byte[1024];
                            int bytesRead = csDecrypt.Read(data, 0, data.Length);
                            while (bytesRead > 0)
                            {
                                output.Write(data, 0, bytesRead);
                                bytesRead = csDecrypt.Read(data, 0, data.Length);
                            }

                            // Trailing zero padding is removed byte by byte, so the other bytes
                            // come back as they were written.
                            byte[] plain = output.ToArray();
                            // For example, {65,66,0,0} gives a last non-zero index of 1, so
                            // Take(2) returns {65,66}. An all-zero buffer gives -1, which yields
                            // an empty array.
                            return plain.Take(Array.FindLastIndex(plain, b => b != 0) + 1).ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the stored encryption key and IV, or stores the generated ones, using the name of this Assembly
        /// </summary>
        /// <param name="alg">Algorithimm used to encrypt streams</param>
        private void GetSetKeys(Rijndael alg)
        {
            string key = string.Empty;
            string iv = string.Empty;
            using (HashAlgorithm hash = SHA1.Create())
            {
                // The storage file names are SHA1 hashes of the assembly name plus a suffix,
                // written as 40 hex characters with the dashes removed.
                key = BitConverter.ToString(hash.ComputeHash(Encoding.ASCII.GetBytes(Assembly.GetExecutingAssembly().GetName().Name + "key"))).Replace("-", string.Empty);
                iv = BitConverter.ToString(hash.ComputeHash(Encoding.ASCII.GetBytes(Assembly.GetExecutingAssembly().GetName().Name + "iv"))).Replace("-", string.Empty);
            }

            // The RSA key sits in a machine-level container named after the assembly, and its
            // private key cannot be exported. It is created on first use and reused after that.
            CspParameters cp = new CspParameters() { Flags = CspProviderFlags.UseMachineKeyStore | CspProviderFlags.UseNonExportableKey, KeyContainerName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name };
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(cp);
            byte[] secured = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKey();

            using (var storage = IsolatedStorageFile.GetMachineStoreForAssembly())
            {
                var exists = false;
                // GetFileNames treats key as a search pattern, so each result is compared to it
                // exactly. Only the key file decides whether both the key and the IV are loaded.
                foreach (string file in storage.GetFileNames(key))
                {
                    if (exists = file.Equals(key))
                    {
                        break;
                    }
                }

                if (exists)
                {
                    using (var fs = new IsolatedStorageFileStream(key, FileMode.Open, storage))
                    {
                        byte[] file = new byte[fs.Length];
                        fs.Read(file, 0, file.Length);

                        // This undoes the wrapping in the reverse order: DPAPI unprotect with the
                        // public key as entropy, then RSA decrypt with PKCS#1 v1.5 padding, since
                        // false means no OAEP.
                        byte[] dc = rsa.Decrypt(ProtectedData.Unprotect(file, secured, DataProtectionScope.LocalMachine), false);
                        alg.Key = dc;
                    }

                    using (var fs = new IsolatedStorageFileStream(iv, FileMode.Open, storage))
                    {
                        byte[] file = new byte[fs.Length];
                        fs.Read(file, 0, file.Length);

                        byte[] dc = rsa.Decrypt(ProtectedData.Unprotect(file, secured, DataProtectionScope.LocalMachine), false);
                        alg.IV = dc;
                    }

                    return;
                }
                else
                {
                    // Each value is RSA-encrypted first and then DPAPI-protected at machine scope.
                    // FileMode.Create replaces any older file with the same name.
                    byte[] de = ProtectedData.Protect(rsa.Encrypt(alg.Key, false), secured, DataProtectionScope.LocalMachine);

                    using (var fs = new IsolatedStorageFileStream(key, FileMode.Create, storage))
                    {
                        fs.Write(de, 0, de.Length);
                    }

                    de = ProtectedData.Protect(rsa.Encrypt(alg.IV, false), secured, DataProtectionScope.LocalMachine);

                    using (var fs = new IsolatedStorageFileStream(iv, FileMode.Create, storage))
                    {
                        fs.Write(de, 0, de.Length);
                    }
                }
            }
        }
    }
}
