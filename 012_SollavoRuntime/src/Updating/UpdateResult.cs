/*
 * Outcome codes for an update; Success is 0, the next five count up from it, and FileMoveErr is
 * 100.
 */
namespace Sollavo.Runtime.Updating
{
    public enum UpdateResult
    {
        Success,
        Failed,
        BadChecksum,
        InvalidUri,
        InvalidUriSecurity,
        ResponseErr,
        IoErr,
        FileMoveErr = 100
    }
}
