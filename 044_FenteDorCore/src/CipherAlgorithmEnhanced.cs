/*
 * Symmetric encryption with a random, self-describing salt. The constructor derives a key through
 * a caller-supplied KeyProvider and builds one encryptor and one decryptor, which every later call
 * reuses under a lock. EncryptToBytes prepends salt bytes that carry their own length in their
 * first four bytes, and DecryptToBytes reads that length back and strips the salt. The string and
 * Base64 overloads only convert around these two methods. GetAes and GetFips are the factories
 * Cipher uses.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FenteDor.Core
{
	public sealed class CipherAlgorithmEnhanced : ICipherAlgorithm
	{
		private readonly ICryptoTransform encryptor;
		private readonly ICryptoTransform decryptor;
		private readonly object _lock = new object();
		/// <summary>
		/// Both start at -1 and are overwritten in the constructor, which leaves minSaltLen at 8 or
		/// more and maxSaltLen between 0 and 255, so a salt length fits in one byte.
		/// </summary>
		private readonly int minSaltLen = -1;
		private readonly int maxSaltLen = -1;
		private const int DEFAULT_KEY_SIZE = 256;
		private const int MAX_ALLOWED_SALT_LEN = 255;
		private const int MIN_ALLOWED_SALT_LEN = 8;
		private const int DEFAULT_MIN_SALT_LEN = 8;
		private const int DEFAULT_MAX_SALT_LEN = 8;

		public CipherAlgorithmEnhanced(string passPhrase, string initVector, int minSaltLen, int maxSaltLen, int keySize, string saltValue, int passwordIterations, SymmetricAlgorithm algorithm, KeyProvider keyProvider)
		{
			// SaltLen has to be at least 8
			if (minSaltLen < MIN_ALLOWED_SALT_LEN)
			{
				this.minSaltLen = DEFAULT_MIN_SALT_LEN;
			}
			else
			{
				this.minSaltLen = minSaltLen;
			}

			// A maximum outside 0..255 falls back to 8. If that leaves it below the minimum (for
			// example 12), AddSalt and DecryptToBytes both skip the salt, so the two sides still
			// agree.
			if (maxSaltLen < 0 || maxSaltLen > MAX_ALLOWED_SALT_LEN)
			{
				this.maxSaltLen = DEFAULT_MAX_SALT_LEN;
			}
			else
			{
				this.maxSaltLen = maxSaltLen;
			}

			if (keySize <= 0)
			{
				keySize = DEFAULT_KEY_SIZE;
			}

			// Create a password, from which the key will be derived. This password
			// will be generated from the specified passphrase and salt value.
			byte[] iVector = null;
			byte[] saltValueBytes = null;

			if (initVector == null)
			{
				iVector = new byte[0];
			}
			else
			{
				// Convert strings defining encryption key characteristics into byte
				// arrays. Let us assume that strings only contain ASCII codes.
				// If strings include Unicode characters, use Unicode, UTF7, or UTF8
				// encoding.
				iVector = Encoding.ASCII.GetBytes(initVector);
			}

			if (saltValue == null)
			{
				saltValueBytes = new byte[0];
			}
			else
			{
				saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
			}

			// Generate password, which will be used to derive the key.
			byte[] password = keyProvider(passPhrase, keySize, passwordIterations, saltValueBytes);
			// With no IV the cipher runs in ECB mode, and any IV bytes switch it to CBC. In CBC
			// the IV length must match the algorithm's block size for CreateEncryptor to accept
			// it.
			if (iVector.Length == 0)
			{
				algorithm.Mode = CipherMode.ECB;
			}
			else
			{
				algorithm.Mode = CipherMode.CBC;
			}

			encryptor = algorithm.CreateEncryptor(password, iVector);
			decryptor = algorithm.CreateDecryptor(password, iVector);
		}

		public string Encrypt(string plainText)
		{
			return Encrypt(Encoding.UTF8.GetBytes(plainText));
		}

		public string Encrypt(byte[] plainTextBytes)
		{
			return Convert.ToBase64String(EncryptToBytes(plainTextBytes));
		}

		public byte[] EncryptToBytes(string plainText)
		{
			return EncryptToBytes(Encoding.UTF8.GetBytes(plainText));
		}

		public byte[] EncryptToBytes(byte[] plainTextBytes)
		{
			// Prepend a random salt to the plaintext.
			byte[] saltedPlainTextBytes = AddSalt(plainTextBytes);

			using (MemoryStream memoryStream = new())
			{
				// The encryptor transform is shared by all calls on this instance, and the lock
				// keeps concurrent encryptions from using it at the same time.
				lock (_lock)
				{
					// Define cryptographic stream (always use Write mode for encryption).
					using CryptoStream cryptoStream = new(memoryStream, encryptor, CryptoStreamMode.Write);
					// Start encrypting.
					cryptoStream.Write(saltedPlainTextBytes, 0, saltedPlainTextBytes.Length);

					// Finish encrypting.
					cryptoStream.FlushFinalBlock();

					// Convert our encrypted data from a memory stream into a byte array.
					byte[] cipherTextBytes = memoryStream.ToArray();

					// Close both streams.
					memoryStream.Close();
					cryptoStream.Close();

					return cipherTextBytes;
				}
			}
		}

		public string Decrypt(string cipherText)
		{
			return Decrypt(Convert.FromBase64String(cipherText));
		}

		public string Decrypt(byte[] cipherTextBytes)
		{
			return Encoding.UTF8.GetString(DecryptToBytes(cipherTextBytes));
		}

		public byte[] DecryptToBytes(string cipherText)
		{
			return DecryptToBytes(Convert.FromBase64String(cipherText));
		}

		public byte[] DecryptToBytes(byte[] cipherTextBytes)
		{
			int saltPos = 0;
			int decryptedByteCount = 0;
			int returnSaltLen = 0;
			// Padding removal means the plaintext is never longer than the ciphertext, so this
			// buffer is large enough. The loop reads until the stream returns zero bytes, which
			// leaves decryptedByteCount holding the true plaintext length.
			byte[] plainTextBytes = new byte[cipherTextBytes.Length];

			lock (_lock)
			{
				using (MemoryStream memoryStream = new(cipherTextBytes))
				{
					using CryptoStream cryptoStream = new(memoryStream, decryptor, CryptoStreamMode.Read);
					while (decryptedByteCount < plainTextBytes.Length)
					{
						int bytesRead = cryptoStream.Read(plainTextBytes, decryptedByteCount, plainTextBytes.Length - decryptedByteCount);
						if (bytesRead == 0)
						{
							break;
						}

						decryptedByteCount += bytesRead;
					}

					memoryStream.Close();
					cryptoStream.Close();
				}
			}

			// Rebuilds the salt length from the two bits GenerateSalt stored in each of the first
			// four bytes. For a 20-byte salt those bits are 0x00, 0x04, 0x10 and 0x00, which OR to
			// 20. When no salt was added, returnSaltLen stays 0.
			if (maxSaltLen > 0 && maxSaltLen >= minSaltLen)
			{
				returnSaltLen = (plainTextBytes[0] & 0x03) | (plainTextBytes[1] & 0x0C) | (plainTextBytes[2] & 0x30) | (plainTextBytes[3] & 0xC0);
			}

			byte[] returnBytes = new byte[decryptedByteCount - returnSaltLen];
			Array.Copy(plainTextBytes, returnSaltLen, returnBytes, 0, decryptedByteCount - returnSaltLen);

			return returnBytes;
		}

		private byte[] AddSalt(byte[] plainTextBytes)
		{
			// Skipped when maxSaltLen is 0 or below minSaltLen, which is the exact opposite of the
			// test DecryptToBytes uses to decide whether to strip a salt.
			if (maxSaltLen == 0 || maxSaltLen < minSaltLen)
			{
				return plainTextBytes;
			}

			byte[] saltBytes = GenerateSalt();
			byte[] returnBytes = new byte[plainTextBytes.Length + saltBytes.Length];
			Array.Copy(saltBytes, returnBytes, saltBytes.Length);
			Array.Copy(plainTextBytes, 0, returnBytes, saltBytes.Length, plainTextBytes.Length);
			return returnBytes;
		}

		private byte[] GenerateSalt()
		{
			int saltLength = 0;

			// Equal bounds give a fixed length; otherwise the length is drawn from the inclusive
			// range, for example 12 to 32 with the GetAes and GetFips settings.
			if (minSaltLen == maxSaltLen)
			{
				saltLength = minSaltLen;
			}
			else
			{
				saltLength = GenerateRandomNumber(minSaltLen, maxSaltLen);
			}

			byte[] salt = new byte[saltLength];

			RNGCryptoServiceProvider rng = new();
			rng.GetNonZeroBytes(salt);

			// Each line keeps six random bits of a byte and stores two bits of saltLength: bits
			// 0-1 in byte 0, 2-3 in byte 1, 4-5 in byte 2 and 6-7 in byte 3. The salt is at least
			// 8 bytes long, so all four bytes exist.
			salt[0] = (byte)((salt[0] & 0xFC) | (saltLength & 0x03));
			salt[1] = (byte)((salt[1] & 0xF3) | (saltLength & 0x0C));
			salt[2] = (byte)((salt[2] & 0xCF) | (saltLength & 0x30));
			salt[3] = (byte)((salt[3] & 0x3F) | (saltLength & 0xC0));

			return salt;
		}

		private static int GenerateRandomNumber(int minValue, int maxValue)
		{
			byte[] randomNumber = new byte[4];
			RNGCryptoServiceProvider rng = new();
			rng.GetBytes(randomNumber);

			// Masking the top byte with 0x7F keeps the 32-bit seed non-negative.
			Random random = new((randomNumber[0] & 0x7F) << 24 | randomNumber[1] << 16 | randomNumber[2] << 8 | randomNumber[3]); ;

			// maxValue + 1 because Random.Next won't consider MaxValue
			return random.Next(minValue, maxValue + 1);
		}

		public static CipherAlgorithmEnhanced GetDefault(string passPhrase)
		{
			return GetAes(passPhrase);
		}

		public static CipherAlgorithmEnhanced GetAes(string passPhrase)
		{
			KeyProvider provider = delegate (string pPhrase, int keySize, int passwordIterations, byte[] saltValueBytes)
			{
				using (var password = new PasswordDeriveBytes(pPhrase, saltValueBytes, "SHA1", passwordIterations))
				{
					return password.GetBytes(keySize / 8);
				}
			};
			// keySize is in bits, so 128 gives a 16-byte key. The 16-character IV gives 16 bytes,
			// which matches Rijndael's default 128-bit block.
			return new CipherAlgorithmEnhanced(passPhrase, "1234567891023456", 12, 32, 128, "AES_SALT_PLACEHOLDER", 2, new RijndaelManaged(), provider);
		}

		public static CipherAlgorithmEnhanced GetFips(string passPhrase)
		{
			KeyProvider provider = delegate (string pPhrase, int keySize, int passwordIterations, byte[] saltValueBytes)
			{
				using (var password = new Rfc2898DeriveBytes(Encoding.ASCII.GetBytes(pPhrase), saltValueBytes, passwordIterations))
				{
					return password.GetBytes(keySize / 8);
				}
			};
			// Only the first 8 characters become the IV, giving the 8 bytes TripleDES needs for
			// its 64-bit block. The 128-bit key size gives a 16-byte key, derived over 1195
			// iterations.
			return new CipherAlgorithmEnhanced(passPhrase, "389484382901-038".Substring(0, 8), 12, 32, 128, "FIPS_SALT_PLACEHOLDER", 1195, new TripleDESCryptoServiceProvider(), provider);
		}
	}
}
