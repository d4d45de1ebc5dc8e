/*
 * Specializes Cipher so each passphrase is handed to the inherited GetFipsEncryptor to build its
 * encryptor.
 */
using FenteDor.Core;

namespace FenteDor.LorviLin.JFileEncryption
{
    public class JFileCipher : Cipher
    {
        protected override ICipherAlgorithm GetEncryptor(string passPhrase)
        {
            return GetFipsEncryptor(passPhrase);
        }
    }
}
