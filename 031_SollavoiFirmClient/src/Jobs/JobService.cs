/*
 * Reads job details and tax return types and posts disbursements over HTTP. Every call names its
 * full path. Job-specific calls put an ImplicitJobKey's ToString into the query, so a plain key
 * sends the tin, period end and type, while an encrypted key sends one data parameter. Each call
 * throws on an unsuccessful status, except that a missing job returns null.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class JobService : iFirmServiceBase, IJobService
    {
        public JobService(Uri baseUrl, CommunicationMode mode, HttpMessageHandler authHandler = null)
            : base(baseUrl, GetBaseUrlPath(mode), authHandler)
        {
        }

        /// <summary>
        /// Only DirectToSite is accepted, with an empty base path, because every request names its
        /// full path.
        /// </summary>
        private static string GetBaseUrlPath(CommunicationMode mode)
        {
            if (mode == CommunicationMode.DirectToSite)
            {
                return string.Empty; 
            }

            throw new ArgumentOutOfRangeException(nameof(mode), "Unsupported mode specified.");
        }

        public async Task<JobDetail> GetJobDetailAsync(ImplicitJobKey jobKey)
        {
            var jobDetailResponse = await Client.GetAsync($"/apm/api/us/1.0/job/?{jobKey}");

            // A 404 means there is no such job and becomes null; any other failure status throws
            // below.
            if (jobDetailResponse.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }

            jobDetailResponse.EnsureSuccessStatusCode();

            var responseWrapper = await jobDetailResponse.Content.ReadAsAsync<JobDetailResponse>();

            return responseWrapper.Job;
        }

        public async Task<ICollection<TaxReturnType>> GetTaxReturnTypesAsync()
        {
            var response = await Client.GetAsync("/fe/api/us/1.0/taxreturnmap");

            response.EnsureSuccessStatusCode();

            var responseWrapper = await response.Content.ReadAsAsync<TaxReturnTypeResponse>();

            return responseWrapper.TaxReturnMaps;
        }
        
        /// <summary>
        /// Builds a relative link without making a request. For example, a plain key gives
        /// /apm/2/job/tapp?mode=simple&amp;tin=...&amp;periodEndDate=...&amp;taxReturnType=...
        /// </summary>
        public static Uri GetRelativeLiteDetailsUrl(ImplicitJobKey jobKey)
        {
            var relativeUrl = $"/apm/2/job/tapp?mode=simple&{jobKey}";

            return new Uri(relativeUrl, UriKind.Relative);
        }

        public async Task<JobDisbursement> AddDisbursementAsync(ImplicitJobKey jobKey, JobDisbursement disbursement)
        {
            // The disbursement is sent as JSON, and the server's copy returned in the response
            // wrapper is what this method gives back.
            var response = await Client.PostAsJsonAsync($"/apm/api/us/1.0/disbursement/?{jobKey}", disbursement);

            response.EnsureSuccessStatusCode();

            var responseDisbursement = await response.Content.ReadAsAsync<JobDisbursementResponse>();

            return responseDisbursement.Disbursement;
        }
    }
}
