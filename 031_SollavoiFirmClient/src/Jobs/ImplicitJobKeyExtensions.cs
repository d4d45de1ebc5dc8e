/*
 * Wraps a job key so that its ToString emits the encrypted data parameter instead of plain fields.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    using Security;

    public static class ImplicitJobKeyExtensions
    {
        public static EncryptedImplicitJobKey ToEncrypted(this ImplicitJobKey jobKey, ICryptography crypto)
        {
            return new EncryptedImplicitJobKey(crypto, jobKey);
        }
    }
}
