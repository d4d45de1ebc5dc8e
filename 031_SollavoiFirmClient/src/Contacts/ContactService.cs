/*
 * Wraps the iFirm contacts HTTP API: lookups by TIN, job status queries, plain and OData searches,
 * and contact create and update. The constructor picks the API base path from the communication
 * mode and passes it, with the base URL and authentication handler, to the shared base class,
 * whose Client sends every request. A not-found reply becomes null for TIN and job lookups; other
 * unsuccessful replies throw from EnsureSuccessStatusCode.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts
{
    public class ContactService : iFirmServiceBase, IContactService
    {
        internal ContactService(Uri baseUrl, CommunicationMode mode, HttpMessageHandler authHandler)
            : base(baseUrl, GetBaseUrlPath(mode), authHandler)
        {
        }

        /// <summary>
        /// Direct mode adds the crm prefix that proxy mode omits.
        /// </summary>
        private static string GetBaseUrlPath(CommunicationMode mode)
        {
            if (mode == CommunicationMode.DirectToSite)
            {
                return "crm/api/1.0/contacts/";
            }
            else if (mode == CommunicationMode.ProxyToSite)
            {
                return "api/1.0/contacts/";
            }

            // Any other mode is rejected when the service is built.
            throw new ArgumentOutOfRangeException(nameof(mode), "Unsupported mode specified.");
        }

        public async Task<JobStatus> GetJobStatusAsync(string tin, string entityType, DateTime periodEnd)
        {
            // The TIN is the first path segment, and periodEnd is sent as year-month-day, dropping
            // its time of day.
            var path = string.Format("{0}/job?periodEnd={1:yyyy-MM-dd}&entityType={2}", Uri.EscapeUriString(tin), periodEnd, Uri.EscapeUriString(entityType));
            var request = new HttpRequestMessage(HttpMethod.Get, path);

            // A NotFound response means that there is no job currently being processed
            //  for the given TIN and entity type and period end.
            // Otherwise, throw an exception if not successful.

            var result = await Client.SendAsync(request).ConfigureAwait(false);
            if (result.StatusCode == HttpStatusCode.NotFound) return null;
            result.EnsureSuccessStatusCode();

            var response = await result.Content.ReadAsAsync<JobStatusResponse>().ConfigureAwait(false);
            return response.Job;
        }

        public IObservable<Contact> SearchAsync(string query, string entityType)
        {
            var path = $"search?query={Uri.EscapeDataString(query)}&entityType={Uri.EscapeDataString(entityType)}";

            // Cold observable: each subscription sends its own request, and the token is cancelled
            // when the subscriber disposes. Any failure, including a missing Contacts list,
            // reaches the subscriber through OnError instead of being thrown.
            return Observable.Create<Contact>(async (o, ct) =>
            {
                try
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, path);
                    var result = await Client.SendAsync(request, ct).ConfigureAwait(false);
                    result.EnsureSuccessStatusCode();

                    var response = await result.Content.ReadAsAsync<ContactsResponse>(ct).ConfigureAwait(false);

                    foreach (var contact in response.Contacts)
                    {
                        o.OnNext(contact);
                    }

                    o.OnCompleted();
                }
                catch (Exception ex)
                {
                    o.OnError(ex);
                }
            });
        }

        /// <summary>
        /// Null select or filter values become empty strings, so both query parameters are always
        /// sent, possibly empty.
        /// </summary>
        public async Task<IEnumerable<Contact>> ODataSearchAsync(string select = "", string filter = "")
        {
            var selectParam = select ?? string.Empty;
            var filterParam = filter ?? string.Empty;
            var path = $"/crm/api/ca/1.0/contacts/search?$select={Uri.EscapeDataString(selectParam)}&$filter={Uri.EscapeDataString(filterParam)}";

            var result = await Client.GetAsync(path);
            result.EnsureSuccessStatusCode();

            var response = await result.Content.ReadAsAsync<ContactsResponse>().ConfigureAwait(false);
            return response.Contacts;
        }

        public async Task<Contact> GetByTinAsync(string tin)
        {
            // The escaped TIN alone forms the relative request path.
            var path = Uri.EscapeUriString(tin);
            var request = new HttpRequestMessage(HttpMethod.Get, path);

            var result = await Client.SendAsync(request).ConfigureAwait(false);

            // Not found maps to null, and any other unsuccessful status throws. A success status
            // other than OK passes, and its body is still read as a ContactResponse.
            if (result.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            else if (result.StatusCode != HttpStatusCode.OK)
            {
                result.EnsureSuccessStatusCode();
            }

            var response = await result.Content.ReadAsAsync<ContactResponse>().ConfigureAwait(false);
            return response.Contact;
        }

        /// <summary>
        /// Posts the contact as JSON to the base path and throws on an unsuccessful status; the
        /// response body is not read.
        /// </summary>
        public async Task CreateAsync(Contact contact)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, string.Empty) { Content = new ObjectContent<Contact>(contact, new JsonMediaTypeFormatter()) };
            var result = await Client.SendAsync(request).ConfigureAwait(false);
            result.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Same as CreateAsync but sent with PUT.
        /// </summary>
        public async Task UpdateAsync(Contact contact)
        {
            var request = new HttpRequestMessage(HttpMethod.Put, string.Empty) { Content = new ObjectContent<Contact>(contact, new JsonMediaTypeFormatter()) };
            var result = await Client.SendAsync(request).ConfigureAwait(false);
            result.EnsureSuccessStatusCode();
        }
    }
}
