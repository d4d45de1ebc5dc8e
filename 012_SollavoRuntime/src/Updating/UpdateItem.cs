using Sollavo.Core.Download;

namespace Sollavo.Runtime.Updating
{
    /// <summary>
    /// An item of an update run, as reported in UpdateEventArgs.
    /// </summary>
    public class UpdateItem
    {
        public string Name { get; set; }

        public UpdateResult Result { get; set; }

        /// <summary>
        /// Each download result has the update result of the same name.
        /// </summary>
        public static UpdateResult FromDownloadResult(DownloadResult result)
        {
            return (UpdateResult) System.Enum.Parse(typeof(UpdateResult), result.ToString());
        }
    }
}
