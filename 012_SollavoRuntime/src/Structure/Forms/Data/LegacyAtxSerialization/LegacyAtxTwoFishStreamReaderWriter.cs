/*
 * Encrypts and decrypts whole streams with a LegacyMxTwoFish instance keyed in the constructor.
 * Encrypt pads the input to a 16-byte multiple with 0x20 bytes, then writes the ENCDEF tag
 * followed by the ciphertext. Decrypt checks for that tag, decrypts the rest and trims trailing
 * 0x20 bytes, and it treats input without the tag as unencrypted.
 */
using System.IO;
using System.Text;

namespace Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization
{
    public class LegacyAtxTwoFishStreamReaderWriter
    {
        private readonly LegacyMxTwoFish _tf = new LegacyMxTwoFish();
        /// <summary>
        /// Code page 1252 is used only to turn Tag into bytes and back.
        /// </summary>
        private readonly Encoding _encoding = Encoding.GetEncoding(1252);
        public const string Tag = "ENCDEF";

        public LegacyAtxTwoFishStreamReaderWriter()
        {
            // Keyed once here and reused for every Encrypt and Decrypt call.
            _tf.UseKey(5);
        }

        public void Encrypt(Stream srcStream, Stream dstStream)
        {
            const int BLOCK_SIZE = 16;

            // Rounds the length up to whole 16-byte blocks, e.g. 20 bytes gives 32, and 32 stays
            // 32.
            long len = ((srcStream.Length + BLOCK_SIZE - 1) / BLOCK_SIZE) * BLOCK_SIZE;
            var plainBytes = new byte[len];

            long i = srcStream.Length;
            srcStream.Read(plainBytes, 0, (int) srcStream.Length);

            // Fills the padding after the real data (bytes 20 to 31 in that example) with 0x20,
            // which Decrypt later trims.
            for (; i < len; i++)
            {
                plainBytes[i] = 0x20;
            }

            var encryptedBytes = new byte[len];
            _tf.Encrypt(ref encryptedBytes, encryptedBytes.Length, plainBytes, plainBytes.Length);

            var tagBytes = _encoding.GetBytes(Tag);
            dstStream.Write(tagBytes, 0, tagBytes.Length);

            dstStream.Write(encryptedBytes, 0, encryptedBytes.Length);
        }

        public void Decrypt(Stream srcStream, Stream dstStream)
        {
            const int BLOCK_SIZE = 16;

            var tagBytes = _encoding.GetBytes(Tag);
            var tagBytesRead = new byte[tagBytes.Length];

            int headerBytesRead = srcStream.Read(tagBytesRead, 0, tagBytes.Length);
            // Both the byte count and the text must match. A short or different header goes to the
            // unencrypted branch.
            if ((headerBytesRead == tagBytes.Length) && (_encoding.GetString(tagBytesRead) == Tag))
            {
                // The buffer is sized by the full stream Length, but reading resumes after the
                // tag, so bytesRead covers at most the bytes that follow it.
                var encryptedBytes = new byte[srcStream.Length];
                int bytesRead = srcStream.Read(encryptedBytes, 0, (int) srcStream.Length);

                int cipherBytesLength = ((bytesRead + BLOCK_SIZE - 1)/BLOCK_SIZE)*BLOCK_SIZE;
                // Ciphertext must be whole 16-byte blocks, e.g. 32 bytes passes and 30 throws.
                if (bytesRead != cipherBytesLength)
                {
                    throw new System.Exception("Error reading encrypted stream.");
                }

                var decryptedBytes = new byte[cipherBytesLength];
                _tf.Decrypt(ref decryptedBytes, cipherBytesLength, encryptedBytes, bytesRead);
                int nonPaddedLength = bytesRead;
                // Walks back over trailing 0x20 bytes, so the output ends at the last byte that is
                // not 0x20, or is empty if every byte is 0x20.
                for (; nonPaddedLength - 1 >= 0 && decryptedBytes[nonPaddedLength - 1] == 0x20; nonPaddedLength--)
                    ;

                dstStream.Write(decryptedBytes, 0, nonPaddedLength);
            }
            else
            {
                dstStream.Write(srcStream.GetBytes(), 0, (int) srcStream.Length);
            }
        }
    }
}
