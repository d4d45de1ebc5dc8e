/*
 * Creates service clients that talk directly to the site using OAuth 2 bearer tokens. Each
 * creation method first runs EnsureValidSiteUri, which asks the site URL provider for a URI only
 * when the shared context lacks a valid one. The service is then built on the context's SiteUri
 * with a new OAuth2AuthenticationHandler. All handlers start from the one context and token
 * refresher given to the constructor.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

using Sollavo.iFirm.Client.Authentication;
using Sollavo.iFirm.Client.Contacts;
using Sollavo.iFirm.Client.Contacts.Relationships;

namespace Sollavo.iFirm.Client
{
    public class OAuth2ServiceFactory : IOAuth2ServiceFactory
    {
        /// <summary>Initializes a new instance of the <see cref="OAuth2ServiceFactory"/> class.</summary>
        /// <param name="tokenRefresher">Token refresher is used for refreshing the access token used for authentication before calling certain service methods.</param>
        /// <param name="context">Authentication context.</param>
        /// <exception cref="ArgumentNullException"><paramref name="tokenRefresher"/>, <paramref name="siteUrlProvider"/> or <paramref name="context"/> is <see langword="null"/>.</exception>
        public OAuth2ServiceFactory(IOAuth2TokenRefresher tokenRefresher, ISiteUrlProvider siteUrlProvider, IOAuth2Context context)
        {
            if (tokenRefresher == null)
                throw new ArgumentNullException("tokenRefresher", "tokenRefresher is null.");
            if (siteUrlProvider == null)
                throw new ArgumentNullException("siteUrlProvider", "siteUrlProvider is null.");
            if (context == null)
                throw new ArgumentNullException("context", "context is null.");

            _tokenRefresher = tokenRefresher;
            _siteUrlProvider = siteUrlProvider;
            _context = context;
        }

        public async Task<IContactService> CreateContactServiceAsync()
        {
            await EnsureValidSiteUri().ConfigureAwait(false);
            // DirectToSite is fixed here, unlike the OAuth 1 factory, whose methods default to
            // ProxyToSite.
            return new ContactService(_context.SiteUri, CommunicationMode.DirectToSite, GetAuthenticationHandler(_context));
        }

        public async Task<IRelationshipService> CreateRelationshipServiceAsync()
        {
            await EnsureValidSiteUri().ConfigureAwait(false);
            return new PatchingRelationshipService(new RelationshipService(_context.SiteUri, CommunicationMode.DirectToSite, GetAuthenticationHandler(_context)));
        }

        public async Task<T> CreateAsync<T>(CreateDelegate<T> factory)
        {
            await EnsureValidSiteUri().ConfigureAwait(false);
            return factory(_context.SiteUri, CommunicationMode.DirectToSite, GetAuthenticationHandler(_context));
        }

        private HttpMessageHandler GetAuthenticationHandler(IOAuth2Context context)
        {
            // Each service gets a fresh handler. It starts from this shared context, but stores
            // each context the refresher returns in its own Context property rather than in
            // _context.
            return new OAuth2AuthenticationHandler(_tokenRefresher, context);
        }

        /// <summary>
        /// The provider is consulted only when the stored URI is invalid, and a valid URI is kept
        /// for later calls. If the provider's answer is still invalid, a TaskCanceledException
        /// carries that URI or "[null]", and no service is created.
        /// </summary>
        internal async Task EnsureValidSiteUri()
        {
            if (!_context.HasValidSiteUri())
            {
                _context.SiteUri = await _siteUrlProvider.GetSiteUrlAsync().ConfigureAwait(false);

                if (!_context.HasValidSiteUri())
                    throw new TaskCanceledException("Unable to create a service without a valid SiteUri. Current SiteUri is " + (_context.SiteUri == null ? "[null]" : _context.SiteUri.ToString()));
            }
        }

        private readonly IOAuth2TokenRefresher _tokenRefresher;
        private readonly IOAuth2Context _context;
        private readonly ISiteUrlProvider _siteUrlProvider;
    }
}
