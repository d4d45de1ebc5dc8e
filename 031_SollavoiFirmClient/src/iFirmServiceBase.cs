/*
 * Base for services that share one HttpClient rooted at a site or proxy URL plus a fixed API path,
 * sending through an optional authentication handler.
 */
using System;
using System.Net.Http;

namespace Sollavo.iFirm.Client
{
    public abstract class iFirmServiceBase : IDisposable
    {
        /// <summary>Unix epoch (UTC).</summary>
        public static readonly DateTimeOffset Epoch = new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero);

        private readonly HttpClient _client;

        public HttpClient Client { get { return _client; } }

        public iFirmServiceBase(Uri baseUrl, string baseUrlPath, HttpMessageHandler authHandler = null)
        {
            if (baseUrl == null)
                throw new ArgumentNullException("baseUrl");
            UriBuilder ub = new UriBuilder(baseUrl){ Path = baseUrlPath };

            // Passing true makes the client own the handler, so Dispose releases the
            // authentication handler as well.
            _client = new HttpClient(authHandler ?? new HttpClientHandler(),  true){ BaseAddress = ub.Uri  };
        }

        public void Dispose()
        {
             _client.Dispose();
        }
    }
}
