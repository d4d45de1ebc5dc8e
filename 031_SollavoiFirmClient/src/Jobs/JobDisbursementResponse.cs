/*
 * The envelope holding the disbursement the server returns after AddDisbursementAsync posts one.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    internal class JobDisbursementResponse
    {
        public JobDisbursement Disbursement { get; set; }
    }
}
