/*
 * Outcome of prompting a user for a TOTP code: success, cancellation or failure.
 */
namespace Eldetec.MultiFactorAuthentication.Totp.Enum
{
    public enum AuthenticationResult
    {
        Success,
        Cancelled,
        Failed
    }
}
