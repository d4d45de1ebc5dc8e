// DesktopHost commands for 044_FenteDorCore: the cipher on a file with a pass phrase.
using System;
using System.IO;
using FenteDor.Core;

namespace DesktopHost
{
    public static class FenteDorCoreCommands
    {
        /// <summary>CipherEncrypt passPhrase inputFile outputFile</summary>
        public static int CipherEncrypt(string[] args)
        {
            byte[] result = new Cipher().Encrypt(args[0], File.ReadAllBytes(args[1]));
            File.WriteAllBytes(args[2], result);
            Console.WriteLine("encrypted " + args[1] + " -> " + args[2] + " (" + result.Length + " bytes)");
            return 0;
        }

        /// <summary>CipherDecrypt passPhrase inputFile outputFile</summary>
        public static int CipherDecrypt(string[] args)
        {
            byte[] result = new Cipher().Decrypt(args[0], File.ReadAllBytes(args[1]));
            File.WriteAllBytes(args[2], result);
            Console.WriteLine("decrypted " + args[1] + " -> " + args[2] + " (" + result.Length + " bytes)");
            return 0;
        }
    }
}
