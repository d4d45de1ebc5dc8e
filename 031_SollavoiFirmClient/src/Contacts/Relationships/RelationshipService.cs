/*
 * Acts as an HTTP proxy for iFirm relationships and passes a base path, chosen by the
 * communication mode, to iFirmServiceBase. A read gets the relationship list for a TIN and pushes
 * each item into an observable. Add sends the relationship as JSON with POST and update sends it
 * with PUT, and both throw on a non-success status. Delete throws NotImplementedException.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Contacts.Relationships
{
    /// <summary>
    /// Relationship service proxy.
    /// </summary>
    public class RelationshipService : iFirmServiceBase, IRelationshipService
    {
        ///<summary>
        /// Creates a new relationship service proxy instance.
        ///</summary>
        public RelationshipService(Uri baseUrl, CommunicationMode mode, HttpMessageHandler authHandler) : base(baseUrl, GetBaseUrlPath(mode), authHandler)
        {
        }

        /// <summary>
        /// Direct mode adds the "crm/" prefix that proxy mode leaves out. Default has value 0, the
        /// same as ProxyToSite, so it takes the proxy path. Any other value, such as a cast
        /// integer, throws.
        /// </summary>
        private static string GetBaseUrlPath(CommunicationMode mode)
        {
            if (mode == CommunicationMode.DirectToSite)
            {
                return "crm/api/1.0/relationships/";
            }
            if (mode == CommunicationMode.ProxyToSite)
            {
                return "api/1.0/relationships/";
            }
            throw new ArgumentOutOfRangeException(nameof(mode), "Unsupported mode specified.");
        }

        /// <summary>
        /// Gets a relationship observable with relationships of a TIN.
        /// </summary>
        public IObservable<Relationship> GetByTinAsync(string tin)
        {
            // EscapeUriString percent-encodes characters such as spaces but leaves reserved
            // characters such as '/' unchanged.
            string url = string.Format("list/{0}", Uri.EscapeUriString(tin));
            // The delegate runs once per subscription, so each subscriber triggers its own HTTP
            // call. The token cancels the call when that subscription is disposed.
            return Observable.Create<Relationship>(async (o, ct) =>
            {
                // Failures from sending, from the status check or from deserialization reach the
                // subscriber through OnError; they do not escape the delegate.
                try
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, url);
                    var response = await this.Client.SendAsync(request, ct).ConfigureAwait(false);
                    response.EnsureSuccessStatusCode();
                    var items = response.Content.ReadAsAsync<RelationshipsResponse>(ct).ConfigureAwait(false);
                    foreach (Relationship r in (await items).Relationships)
                    {
                        o.OnNext(r);
                    }
                    o.OnCompleted();
                }
                catch (Exception e)
                {
                    o.OnError(e);
                }

            });



        }

        /// <inheritdoc />
        public async Task UpdateAsync(Relationship relationship)
        {
            var request = new HttpRequestMessage(HttpMethod.Put, string.Empty)
            {

                Content = new ObjectContent<Relationship>(relationship, new JsonMediaTypeFormatter())
            };
            var response = await this.Client.SendAsync(request).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();

        }

        /// <inheritdoc />
        public async Task AddAsync(Relationship relationship)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, string.Empty)
            {

                Content = new ObjectContent<Relationship>(relationship, new JsonMediaTypeFormatter())
            };
            var response = await this.Client.SendAsync(request).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
        }

        ///<inheritdoc />
        public Task DeleteAsync(Relationship relationship)
        {
            throw new NotImplementedException("This features hasn't been implemented in the proxy yet.");
        }
    }

}
