using System;
using System.IO;
using System.Text;

namespace Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization
{
	/// <summary>
	/// Munge encrypts a string and returns the ciphertext as uppercase hex. Demunge reverses this.
	/// </summary>
	public class LegacyAtxMunge
	{
		private readonly LegacyMxTwoFish _tf = new LegacyMxTwoFish();
		private readonly Encoding _encoding = Encoding.GetEncoding(1252);

		public LegacyAtxMunge()
		{
			// The key is set once per instance, so Munge and Demunge must use instances keyed the
			// same way.
			_tf.SetTextKey("<twofish-text-key-placeholder>");
		}

		public string Munge(string input)
		{
			// The length is prefixed as eight uppercase hex digits: "abc" becomes "00000003abc".
			string tmpIn = (input.Length).ToString("X8") + input;

			var ms1 = new MemoryStream();
			Encrypt(new MemoryStream(_encoding.GetBytes(tmpIn)), ms1);

			ms1.Position = 0;
			string result = _encoding.GetString(ms1.GetBytes());

			return Expand(result);
		}

		private void Encrypt(Stream srcStream, Stream dstStream)
		{
			// number of bytes to encrypt
			long n = (srcStream.Length + 16 - 1) / 16 * 16;
			var didEncryptToNow = new byte[n];

			// note what we read in advance, so we don't read it again
			long howMuchRead = srcStream.Length;

			// fullfill to whole block
			srcStream.Read(didEncryptToNow, 0, (Int32)srcStream.Length);
			// The padding is spaces, which Decrypt strips again. Spaces at the end of the input
			// therefore do not survive the round trip.
			while (howMuchRead < n)
				// fill the rest with space chars
				didEncryptToNow[howMuchRead++] = (byte)' ';

			// encrypted buffer result
			var enc = new byte[n];
			_tf.Encrypt(ref enc, (Int32)n, didEncryptToNow, (Int32)n);

			// writing encrypted block
			dstStream.Write(enc, 0, enc.Length);
		}

		public string Demunge(string input)
		{
			var ms1 = new MemoryStream();
			Decrypt(new MemoryStream(_encoding.GetBytes(Contract(input))), ms1);

			ms1.Position = 0;
			string result = _encoding.GetString(ms1.GetBytes());

			// Drop the eight digit hex length prefix so that the original string remains.
			return result.Substring( 8 );
		}

		private void Decrypt(Stream srcStream, Stream dstStream)
		{
			// copying srcStream into buffer ...
			var inBytes = new byte[srcStream.Length];
			var numBytes = srcStream.Read(inBytes, 0, (Int32)srcStream.Length);

			// allocating the decode result buffer (must be aligned to 16 bytes block boundary. That's why we can't just infer the size of the result from input size.
			var n  = (numBytes + 16 - 1) / 16 * 16;
			// The input must be whole 16-byte blocks: 20 bytes throws, while 0 bytes passes.
			if (numBytes != n)
				throw new Exception("Error reading encrypted stream.");
			
			// decoding the input buffer into output buffer
			var enc = new byte[n];
			_tf.Decrypt(ref enc, n, inBytes, numBytes);

			int howMany = numBytes;
			// the result buffer is fixed, so we need to strip out trailing whitespace
			while (howMany > 0 && enc[howMany - 1] == (byte)' ')
				howMany--;

			// storing decoded stream
			dstStream.Write(enc, 0, howMany);
		}

		private string Contract(string str)
		{
			// Every two hex characters become one byte, so "0AFF" gives two bytes. An odd trailing
			// character is ignored.
			var result = new byte[str.Length / 2];
			for (int x = 0; x < str.Length / 2; x++)
			{
				var hexByteStr = str.Substring(x * 2, 2);
				result[x] = Convert.ToByte(hexByteStr, 16);
			}
			return _encoding.GetString(result);
		}

		private string Expand(string arr)
		{
			// BitConverter writes "0A-FF"; removing the dashes gives "0AFF", the form Contract
			// reads back.
			return BitConverter.ToString(_encoding.GetBytes(arr)).Replace("-", "");
		}

	}
}
