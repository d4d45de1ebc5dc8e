namespace Melrilix.SyncCore
{
    using System.IO;

    /// <summary>
    /// Encrypts data to a file and decrypts it again
    /// </summary>
    public interface IEncryption
    {
        void Encrypt(FileStream fs, byte[] input);

        byte[] Decrypt(byte[] input);
    }
}
