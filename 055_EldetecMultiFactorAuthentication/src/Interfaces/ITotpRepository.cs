/*
 * Stores and fetches each user's base32 TOTP secret held in a SecureString.
 */
namespace Eldetec.MultiFactorAuthentication.Totp.Interfaces
{
    using System.Security;

    public interface ITotpRepository
    {
        SecureString GetTotpSecret(string userId);

        void SetTotpSecret(string userId, SecureString base32Secret);
    }
}
