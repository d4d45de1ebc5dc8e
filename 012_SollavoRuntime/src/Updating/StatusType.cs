/*
 * Two update status kinds, download and process; the default value is Download.
 */
namespace Sollavo.Runtime.Updating
{
    public enum StatusType
    {
        Download,
        Process
    }
}
