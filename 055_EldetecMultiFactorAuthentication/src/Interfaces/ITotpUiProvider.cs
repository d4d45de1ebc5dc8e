/*
 * User-facing prompts: showing the otpauth link and secret for pairing, and reading a typed code.
 */
namespace Eldetec.MultiFactorAuthentication.Totp.Interfaces
{
    using Eldetec.MultiFactorAuthentication.Totp.Enum;

    public interface ITotpUiProvider
    {
        PairResult PromptToPairAuthenticator(string totpUrl, string base32Secret);

        string PromptForTotpCode();
    }
}
