/*
 * Response wrapper that nests a JobStatus under Job.
 */
namespace Sollavo.iFirm.Client
{
    internal class JobStatusResponse : BaseResponse
    {
        public JobStatus Job { get; set; }
    }
}
