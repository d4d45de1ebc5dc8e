/*
 * Hashes text with a salt appended, then packs the digest followed by the salt bytes into one
 * base64 string, so no separate salt storage is needed. The three-argument ComputeHash does the
 * work, and the shorter overloads pass null for the salt, the algorithm, or both. VerifyHash
 * decodes a stored value and splits off the salt using the chosen algorithm's digest size. It then
 * rehashes the text with that salt and compares the base64 strings, so both calls must name the
 * same algorithm.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Sollavo.Aldeno.CommonUtils
{
	/// <summary>
	///     Generates salted hashes for plain text values as base64-encoded
	///     strings and verifies plain text values against them. The salt is
	///     stored at the end of the hash value, so it can be used later for
	///     hash verification.
	/// </summary>
	public class SimpleHash
	{
		public const string defaultSalt = "YOUR-DEFAULT-SALT";

		public static string ComputeHash( string plainText,
										string saltText,
										string hashAlgorithm )
		{
			if ( saltText == null )
			{
				// Next excludes its upper bound, so the random salt is 4 to 7 bytes before text
				// conversion.
				int minSaltSize = 4;
				int maxSaltSize = 8;
				Random random = new Random();
				int saltSize = random.Next( minSaltSize, maxSaltSize );

				byte[] salt = new byte[saltSize];
				RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
				rng.GetNonZeroBytes( salt );
				// The salt bytes become text here and are re-encoded as UTF-8 below, so the
				// appended salt can be longer than saltSize.
				saltText = System.Text.Encoding.GetEncoding( 1251 ).GetString( salt );
			}

			byte[] saltBytes = Encoding.UTF8.GetBytes( saltText );
			byte[] plainTextBytes = Encoding.UTF8.GetBytes( plainText );
			byte[] plainTextWithSaltBytes =
					new byte[plainTextBytes.Length + saltBytes.Length];
			int i;
			for ( i = 0; i < plainTextBytes.Length; i++ )
				plainTextWithSaltBytes[i] = plainTextBytes[i];
			for ( i = 0; i < saltBytes.Length; i++ )
				plainTextWithSaltBytes[plainTextBytes.Length + i] = saltBytes[i];
			// A null or unrecognised name falls through to SHA256, which matches the size table in
			// VerifyHash.
			if ( hashAlgorithm == null )
				hashAlgorithm = "";
			HashAlgorithm hash;
			switch ( hashAlgorithm.ToUpper() )
			{
				case "SHA1":
					hash = new SHA1Managed();
					break;

				case "SHA256":
					hash = new SHA256Managed();
					break;

				case "SHA384":
					hash = new SHA384Managed();
					break;

				case "SHA512":
					hash = new SHA512Managed();
					break;

				default:
					hash = new SHA256Managed();
					break;
			}
			byte[] hashBytes = hash.ComputeHash(plainTextWithSaltBytes);
			byte[] hashWithSaltBytes =
					new byte[hashBytes.Length + saltBytes.Length];

			for ( i = 0; i < hashBytes.Length; i++ )
				hashWithSaltBytes[i] = hashBytes[i];
			for ( i = 0; i < saltBytes.Length; i++ )
				hashWithSaltBytes[hashBytes.Length + i] = saltBytes[i];
			// Example: a 32-byte SHA256 digest plus 6 salt bytes gives 38 bytes, encoded as 52
			// base64 characters.
			return Convert.ToBase64String( hashWithSaltBytes );
		}

		public static string ComputeHash( string plainText,
											string saltText )
		{
			return ComputeHash( plainText, saltText, null );
		}

		public static string ComputeHash( string plainText )
		{
			return ComputeHash( plainText, null, null );
		}

		public static bool VerifyHash( string plainText,
										string hashValue,
										string hashAlgorithm )
		{
			byte[] hashWithSaltBytes = Convert.FromBase64String( hashValue );
			if ( hashAlgorithm == null )
				hashAlgorithm = "";
			int hashSizeInBits, hashSizeInBytes;
			switch ( hashAlgorithm.ToUpper() )
			{

				case "SHA1":
					hashSizeInBits = 160;
					break;

				case "SHA256":
					hashSizeInBits = 256;
					break;

				case "SHA384":
					hashSizeInBits = 384;
					break;

				case "SHA512":
					hashSizeInBits = 512;
					break;

				default:
					hashSizeInBits = 256;
					break;
			}
			// For the default, 256 bits give 32 bytes, and every byte after the first 32 is taken
			// as the salt.
			hashSizeInBytes = hashSizeInBits / 8;
			// A decoded value shorter than this digest size cannot hold a hash of this algorithm,
			// so it cannot match.
			if ( hashWithSaltBytes.Length < hashSizeInBytes )
				return false;
			byte[] saltBytes = new byte[hashWithSaltBytes.Length - hashSizeInBytes];
			for ( int i = 0; i < saltBytes.Length; i++ )
				saltBytes[i] = hashWithSaltBytes[hashSizeInBytes + i];
			var salt = Encoding.UTF8.GetString( saltBytes );
			string expectedHashString =
						ComputeHash( plainText, salt, hashAlgorithm );

			// Equality holds only if the same text, salt and algorithm reproduce the exact stored
			// string.
			return ( hashValue == expectedHashString );
		}

		public static bool VerifyHash( string plainText, string hashValue )
		{
			return VerifyHash( plainText, hashValue, null );
		}
	}
}
