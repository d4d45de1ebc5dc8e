/*
 * Pairs users with an authenticator app and checks their time-based codes, with or without
 * prompting them for one.
 */
namespace Eldetec.MultiFactorAuthentication.Totp.Interfaces
{
    using Eldetec.MultiFactorAuthentication.Totp.Enum;

    public interface ITotpAuthenticator
    {
        PairResult PromptUserForPairing(string userId, string applicationName);

        AuthenticationResult PromptUserForTotp(string userId);

        bool AuthenticateUser(string userId, string totpCode);

        bool IsTotpPaired(string userId);
    }
}
