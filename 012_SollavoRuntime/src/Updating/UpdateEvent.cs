/*
 * Progress events for an update run, listed by stage: start, internet check, forms information and
 * update count, item downloads, item processing, then completion or abort.
 */
namespace Sollavo.Runtime.Updating
{
    public enum UpdateEvent
    {
        Started,
        InternetCheckStarted,
        InternetCheckCompleted,
        FormsInformationStarted,
        FormsInformationCompleted,
        FormsUpdateCount,
        ItemsDownloadedStarted,
        ItemDownloaded,
        ItemsDownloadedCompleted,
        ItemsProcessedStarted,
        ItemProcessed,
        ItemsProcessedCompleted,
        Completed,
        Aborted
    }
}
