namespace Sollavo.Core.Statistics
{
    /// <summary>
    /// Builds usage metric names from their parts, e.g. sync_contacts.dialog.sync_openreturn.click.count.
    /// </summary>
    public static class UsageMetricHelper
    {
        public static string ConcatMetric(params string[] parts)
        {
            return string.Join(".", parts);
        }
    }
}
