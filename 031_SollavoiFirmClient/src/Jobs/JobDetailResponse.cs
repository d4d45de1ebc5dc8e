/*
 * The envelope the job endpoint returns; GetJobDetailAsync unwraps Job from it.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    internal class JobDetailResponse
    {
        public JobDetail Job { get; set; }
    }
}
