/*
 * Outcome of pairing an authenticator app: not paired, paired, or cancelled.
 */
namespace Eldetec.MultiFactorAuthentication.Totp.Enum
{
    public enum PairResult
    {
        NotPaired,
        Paired,
        Cancelled
    }
}
