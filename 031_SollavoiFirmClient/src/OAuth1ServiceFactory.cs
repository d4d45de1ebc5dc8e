/*
 * Creates service clients that authenticate with OAuth 1 credentials derived from a site URL and
 * an API key. Each factory method builds a fresh OAuth1AuthenticationHandler with the shared
 * consumer key and a per-site secret from GetConsumerSecret. It then points the service at the
 * proxy URL or the site URL, depending on the communication mode. The settings service differs: it
 * targets the proxy and gets no authentication handler.
 */
using System;
using System.ComponentModel.Composition;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

using Sollavo.iFirm.Client.Contacts;
using Sollavo.iFirm.Client.Contacts.Relationships;
using Sollavo.iFirm.Client.Settings;

namespace Sollavo.iFirm.Client
{
    public class OAuth1ServiceFactory : IOAuth1ServiceFactory
    {
        public OAuth1ServiceFactory(Uri proxyUrl, string consumerKey)
        {
            _consumerKey = consumerKey;
            _proxyUrl = proxyUrl;
        }
        
        /// <summary>
        /// In ProxyToSite mode requests go to the proxy URL, yet the secret still comes from
        /// siteUrl, so an absolute siteUrl is needed in every mode.
        /// </summary>
        public T Create<T>(CreateDelegate<T> factory, Uri siteUrl, string apiKey, CommunicationMode mode = CommunicationMode.ProxyToSite)
        {
            OAuth1AuthenticationHandler authHandler = GetAuthHandler(siteUrl, apiKey);
            Uri url = mode == CommunicationMode.ProxyToSite ? _proxyUrl : siteUrl;
            return factory(url, mode, authHandler);
        }

        public IContactService CreateContactService(Uri siteUrl, string apiKey, CommunicationMode mode = CommunicationMode.ProxyToSite)
        {
            OAuth1AuthenticationHandler authHandler = GetAuthHandler(siteUrl, apiKey);
            return new ContactService(mode == CommunicationMode.ProxyToSite ? _proxyUrl : siteUrl, mode, authHandler);
        }

        /// <summary>Obtain the consumer secret of the provided api key for the specified site.</summary>
        /// <exception cref="ArgumentException">Thrown when siteUrl is not an absolute URI.</exception>
        /// <exception cref="ArgumentNullException">Thrown when the apiKey or siteUrl arguments are <see langword="null"/>.</exception>
        internal static string GetConsumerSecret(Uri siteUrl, string apiKey)
        {
            // A whitespace-only key is rejected with ArgumentNullException as well.
            if (string.IsNullOrWhiteSpace(apiKey))
                throw new ArgumentNullException("apiKey");
            if (siteUrl == null)
                throw new ArgumentNullException("siteUrl");
            if (!siteUrl.IsAbsoluteUri)
                throw new ArgumentException("siteUrl must be absolute");

            SHA256 sha256 = SHA256.Create();
            // Only the host enters the input, so scheme, port and path don't change the secret;
            // upper-casing means keys "ab12" and "AB12" give the same secret.
            string input = siteUrl.Host + apiKey.ToUpperInvariant();
            string secret = Convert.ToBase64String(sha256.ComputeHash(Encoding.UTF8.GetBytes(input)));
            // Base64 of the 32-byte hash is 44 characters ending in one '=' pad; stripping it and
            // any '+' or '/' leaves at most 43 characters.
            secret = NonAlphaNumericPattern.Replace(secret, string.Empty);
            return secret;
        }

        public IRelationshipService CreateRelationshipService(Uri siteUrl, string apiKey, CommunicationMode mode = CommunicationMode.ProxyToSite)
        {
            OAuth1AuthenticationHandler authHandler = GetAuthHandler(siteUrl, apiKey);
            return new PatchingRelationshipService(new RelationshipService(mode == CommunicationMode.ProxyToSite ? _proxyUrl : siteUrl, mode, authHandler));
        }

        public ISettingsService CreateSettingsService()
        {
            return new SettingsService(_proxyUrl);
        }

        private OAuth1AuthenticationHandler GetAuthHandler(Uri siteUrl, string apiKey)
        {
            string secret = GetConsumerSecret(siteUrl, apiKey);
            // Each call makes its own HttpClientHandler, so no two services share a handler.
            return new OAuth1AuthenticationHandler(new HttpClientHandler(), _consumerKey, secret, apiKey);
        }

        private readonly Uri _proxyUrl;
        private readonly string _consumerKey;

        private static readonly Regex NonAlphaNumericPattern = new Regex(@"[^a-zA-Z0-9 -]");
    }
}
