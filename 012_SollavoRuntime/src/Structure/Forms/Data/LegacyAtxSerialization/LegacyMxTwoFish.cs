using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization
{
    /// <summary>
    /// Twofish over 16-byte blocks (each block on its own) for the legacy ATX files, on
    /// BouncyCastle's engine. The keys of the legacy table are not held by this code: every slot
    /// of the table is a placeholder.
    /// </summary>
    public class LegacyMxTwoFish
    {
        private const int BlockSize = 16;
        private const string KeyTablePlaceholder = "<twofish-key-table-placeholder>";
        private readonly Encoding _encoding = Encoding.GetEncoding(1252);
        private byte[] _key;

        /// <summary>
        /// Takes the key from text: its bytes, padded with zeros (or cut) to 32 bytes.
        /// </summary>
        public void SetTextKey(string textKey)
        {
            _key = new byte[32];
            byte[] bytes = _encoding.GetBytes(textKey);
            Array.Copy(bytes, _key, Math.Min(bytes.Length, _key.Length));
        }

        /// <summary>
        /// Takes the key of the given slot of the legacy key table.
        /// </summary>
        public void UseKey(int keyIndex)
        {
            SetTextKey(KeyTablePlaceholder);
        }

        public void Encrypt(ref byte[] output, int outputLength, byte[] input, int inputLength)
        {
            Process(true, output, outputLength, input, inputLength);
        }

        public void Decrypt(ref byte[] output, int outputLength, byte[] input, int inputLength)
        {
            Process(false, output, outputLength, input, inputLength);
        }

        private void Process(bool encrypt, byte[] output, int outputLength, byte[] input, int inputLength)
        {
            if (_key == null)
                throw new InvalidOperationException("No key set.");
            if (inputLength % BlockSize != 0 || outputLength < inputLength)
                throw new ArgumentException("Twofish works on whole 16-byte blocks.");
            var engine = new TwofishEngine();
            engine.Init(encrypt, new KeyParameter(_key));
            for (int offset = 0; offset < inputLength; offset += BlockSize)
                engine.ProcessBlock(input, offset, output, offset);
        }
    }
}
