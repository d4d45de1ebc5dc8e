/*
 * Adds a bearer access token to outgoing HTTP requests and renews it through the token refresher.
 * An invalid token is refreshed before sending, and the header is attached only when the context
 * then holds a valid token. A 401 or 403 reply clears the token, refreshes again and resends the
 * same request message once, returning the second response whatever its status.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Sollavo.iFirm.Client.Authentication;

namespace Sollavo.iFirm.Client
{
    public class OAuth2AuthenticationHandler : DelegatingHandler
    {
        /// <summary>
        /// With no inner handler a new HttpClientHandler is created, which DelegatingHandler
        /// disposes along with itself.
        /// </summary>
        public OAuth2AuthenticationHandler(IOAuth2TokenRefresher tokenRefresher, IOAuth2Context context, HttpMessageHandler innerHandler = null)
            : base(innerHandler ?? new HttpClientHandler())
        {
            if (tokenRefresher == null)
                throw new ArgumentNullException("tokenRefresher", "tokenRefresher is null.");
            if (context == null)
                throw new ArgumentNullException("context", "context is null.");

            this.Context = context;
            this.TokenRefresher = tokenRefresher;
        }

        public IOAuth2TokenRefresher TokenRefresher { get; private set; }

        /// <summary>
        /// Replaced by whatever the refresher returns, so after a refresh it may not be the
        /// instance passed to the constructor.
        /// </summary>
        public IOAuth2Context Context { get; private set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!Context.HasValidAccessToken())
            {
                // If the refreshed context still has no valid token, the request is sent without
                // an Authorization header.
                Context = await TokenRefresher.RefreshAsync(Context).ConfigureAwait(false);
            }

            if (Context.HasValidAccessToken())
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Context.AccessToken);

            var response = await base.SendAsync(request, cancellationToken)
                                           .ConfigureAwait(false);

            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized
             || response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                // Cleared first so the context no longer reports the rejected token as valid when
                // it is handed to the refresher.
                Context.ClearAccessToken();

                 Context = await TokenRefresher.RefreshAsync(Context).ConfigureAwait(false);

                // We are being a bit presumptive here that the original request content is repeatable.
                // Typically that is the case when using a StringContent, but all requests should be and
                // remain idempotent in nature. (Sidenote: POST is not idempotent.)
                if (Context.HasValidAccessToken())
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Context.AccessToken);
                response = await base.SendAsync(request, cancellationToken)
                                     .ConfigureAwait(false);
            }

            return response;
        }
    }
}
