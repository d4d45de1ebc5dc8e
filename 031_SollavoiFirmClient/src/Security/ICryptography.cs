namespace Sollavo.iFirm.Client.Security
{
    ///<summary>
    /// Cryptography interface.
    ///</summary>
    public interface ICryptography
    {
        ///<summary>
        /// Decrypts specified string.
        ///</summary>
        string DecryptString(string decryptionText);

        ///<summary>
        /// Encrypts specified string.
        ///</summary>
        string EncryptString(string encryptionText);
    }
}
