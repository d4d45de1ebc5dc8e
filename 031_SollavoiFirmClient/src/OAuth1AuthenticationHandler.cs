/*
 * Adds an OAuth 1.0 Authorization header to each outgoing request, then passes the request to the
 * inner handler. A new nonce and timestamp are built for every send. The signature needs no
 * hashing because the PLAINTEXT method uses only the escaped consumer secret.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client
{
    /// <summary>
    /// Signs each request with an OAuth 1.0 PLAINTEXT Authorization header (as 014's client of the
    /// same site does): the consumer key and secret, and the site's API key as the token (no token
    /// secret).
    /// </summary>
    public class OAuth1AuthenticationHandler : DelegatingHandler
    {
        public OAuth1AuthenticationHandler(HttpMessageHandler innerHandler, string consumerKey, string consumerSecret, string token)
            : base(innerHandler)
        {
            _consumerKey = consumerKey;
            _consumerSecret = consumerSecret;
            _token = token;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The nonce is a new GUID with its dashes removed. The timestamp is the whole number
            // of seconds since iFirmServiceBase.Epoch.
            var oauth = new Dictionary<string, string>
            {
                { "oauth_consumer_key", _consumerKey },
                { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", "PLAINTEXT" },
                { "oauth_timestamp", ((long)(DateTimeOffset.UtcNow - iFirmServiceBase.Epoch).TotalSeconds).ToString() },
                { "oauth_token", _token },
                { "oauth_version", "1.0" }
            };
            // With no token secret, the PLAINTEXT signature is the escaped secret followed by "&".
            // The header escapes it once more, like every other value: a secret "a b" becomes
            // "a%20b&" here and "a%2520b%26" in the header.
            oauth["oauth_signature"] = Escape(_consumerSecret) + "&";
            request.Headers.Authorization = new AuthenticationHeaderValue("OAuth", string.Join(", ", oauth.Select(p => $"{p.Key}=\"{Escape(p.Value)}\"")));
            return base.SendAsync(request, cancellationToken);
        }

        private static string Escape(string value)
        {
            // A null value becomes empty. Each of the characters !*'() is replaced with its
            // percent code, in case EscapeDataString leaves it unescaped.
            return Uri.EscapeDataString(value ?? string.Empty).Replace("!", "%21").Replace("*", "%2A").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29");
        }

        private readonly string _consumerKey;
        private readonly string _consumerSecret;
        private readonly string _token;
    }
}
