/*
 * Two-value enum separating Alert details from Error details; neither member sets a value, so
 * Alert is 0 and Error is 1.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
    public enum AckDetailKind
    {
        Alert,
        Error
    }
}
