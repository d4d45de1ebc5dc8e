using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace FenteDor.Core.Tests
{
    public class CipherTests
    {
        static readonly byte[] Plain = Encoding.UTF8.GetBytes("Form 1040 line 7: 52,000");

        [Fact]
        public void EncryptedBytesDecryptWithTheSamePassPhrase()
        {
            var cipher = new Cipher();
            byte[] encrypted = cipher.Encrypt("pass phrase", Plain);
            Assert.NotEqual(Plain, encrypted);
            Assert.Equal(Plain, cipher.Decrypt("pass phrase", encrypted));
            Assert.Equal(Plain, cipher.DecryptFips("pass phrase", cipher.EncryptFips("pass phrase", Plain)));
        }

        [Fact]
        public void AWrongPassPhraseDoesNotDecrypt()
        {
            var cipher = new Cipher();
            byte[] encrypted = cipher.Encrypt("pass phrase", Plain);
            // Mostly the padding check refuses the wrong key; when the padding happens to look right
            // (the salt is random), the bytes are garbage and may throw otherwise: never the plain text.
            byte[] decrypted = null;
            var error = Record.Exception(() => decrypted = cipher.Decrypt("other phrase", encrypted));
            Assert.False(error == null && Plain.SequenceEqual(decrypted));
        }

        [Fact]
        public void ScrambleIsUndoneByUnscrambleWithTheSameOffset()
        {
            var cipher = new Cipher();
            byte[] scrambled = cipher.Scramble(Plain, 93);
            Assert.NotEqual(Plain, scrambled);
            Assert.Equal(Plain, cipher.Unscramble(scrambled, 93));
        }
    }
}
