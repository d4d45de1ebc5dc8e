// DesktopHost commands for 051_FenteDorLorviLinJFileEncryption: J-file names and encrypted J-files.
using System;
using System.IO;
using FenteDor.LorviLin.JFileEncryption;

namespace DesktopHost
{
    public static class JFileCommands
    {
        /// <summary>JFileName tin [package]</summary>
        public static int JFileName(string[] args)
        {
            Console.WriteLine(JFileEncryptor.GetJFileName(args[0], args.Length > 1 ? args[1] : null));
            return 0;
        }

        /// <summary>JFileEncrypt tin package year inputFileName folder [product]: reads folder/inputFileName
        /// and writes the encrypted J-file beside it.</summary>
        public static int JFileEncrypt(string[] args)
        {
            IJFileEncryptor encryptor = new JFileEncryptor();
            string product = args.Length > 5 ? args[5] : string.Empty;
            encryptor.CreateEncryptedJFile(args[0], args[1], int.Parse(args[2]), args[3], args[4], false, product);
            string output = Path.Combine(args[4], JFileEncryptor.GetJFileName(args[0], args[1]));
            Console.WriteLine("wrote " + output + " (" + new FileInfo(output).Length + " bytes)");
            Console.WriteLine("pass phrase: " + encryptor.GeneratePassphrase(args[0], args[1], int.Parse(args[2]), product));
            return 0;
        }
    }
}
