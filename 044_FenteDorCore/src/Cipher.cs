/*
 * Cipher wraps CipherAlgorithmEnhanced in byte-array Encrypt and Decrypt pairs. Each call builds a
 * new algorithm object from the pass phrase through one of three protected virtual factory
 * methods, which a subclass can override. Scramble and Unscramble instead apply a single-byte XOR
 * that needs no pass phrase.
 */
using System.Security.Cryptography;
using FenteDor.Core;

namespace FenteDor.Core
{
	public class Cipher
	{
		protected virtual ICipherAlgorithm GetEncryptor(string passPhrase)
		{
			return CipherAlgorithmEnhanced.GetDefault(passPhrase);
		}

		/// <summary>
		/// Returns the same TripleDES-based instance as GetFipsEncryptor, so data from the
		/// overloads that take an algorithm and version pairs with the Fips overloads, not with the
		/// default AES ones.
		/// </summary>
		protected virtual ICipherAlgorithm GetEncryptor(string passPhrase, string algorithm, int version)
		{
			return CipherAlgorithmEnhanced.GetFips(passPhrase);
		}

		protected virtual ICipherAlgorithm GetFipsEncryptor(string passPhrase)
		{
			return CipherAlgorithmEnhanced.GetFips(passPhrase);
		}

		/// <summary>
		/// Performs byte-wise XOR function.
		/// </summary>
		/// <param name="data">
		/// Data.
		/// </param>
		/// <param name="offset">
		/// Offset.
		/// </param>
		/// <returns>
		/// Data XOR offset array.
		/// </returns>
		private static byte[] DoXor(byte[] data, byte offset)
		{
			// XOR is its own inverse, which is why Scramble and Unscramble share this method: 0x41
			// ^ 0x20 gives 0x61, and 0x61 ^ 0x20 gives 0x41 back. An empty array yields an empty
			// array.
			byte[] target = new byte[data.Length];
			for (int iPtr = 0; iPtr < data.Length; iPtr++)
			{
				// Each byte is perform  XOR with offset to generate new byte
				target[iPtr] = (byte)(data[iPtr] ^ offset);
			}

			return target;
		}

		public byte[] Encrypt(string passPhrase, byte[] plainTextBytes)
		{
			return GetEncryptor(passPhrase).EncryptToBytes(plainTextBytes);
		}

		public byte[] Encrypt(string passPhrase, byte[] plainTextBytes, string algorithm, int version)
		{
			return GetEncryptor(passPhrase, algorithm, version).EncryptToBytes(plainTextBytes);
		}

		public byte[] EncryptFips(string passPhrase, byte[] plainTextBytes)
		{
			return GetFipsEncryptor(passPhrase).EncryptToBytes(plainTextBytes);
		}

		public byte[] Decrypt(string passPhrase, byte[] cipherTextBytes)
		{
			return GetEncryptor(passPhrase).DecryptToBytes(cipherTextBytes);
		}

		public byte[] Decrypt(string passPhrase, byte[] cipherTextBytes, string algoritm, int version)
		{
			return GetEncryptor(passPhrase, algoritm, version).DecryptToBytes(cipherTextBytes);
		}

		public byte[] DecryptFips(string passPhrase, byte[] cipherTextBytes)
		{
			return GetFipsEncryptor(passPhrase).DecryptToBytes(cipherTextBytes);
		}

		public byte[] Scramble(byte[] data, byte offset)
		{
			return DoXor(data, offset);
		}

		public byte[] Unscramble(byte[] data, byte offset)
		{
			return DoXor(data, offset);
		}
	}
}
