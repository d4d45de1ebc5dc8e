using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Jobs
{
    /// <summary>
    /// Interface for a service client performing operation with jobs.
    /// </summary>
    public interface IJobService
    {
        /// <summary>
        /// Gets job details with specified tin, securitykey, period year, period month.
        /// </summary>
        Task<JobDetail> GetJobDetailAsync(ImplicitJobKey implicitKey);

        /// <summary>
        /// Adds a disbursement to the specified job.
        /// </summary>
        Task<JobDisbursement> AddDisbursementAsync(ImplicitJobKey implicitKey, JobDisbursement disbursement);

        ///<summary>
        /// Returns a collection of tax return types.
        ///</summary>
        Task<ICollection<TaxReturnType>> GetTaxReturnTypesAsync();
    }
}
