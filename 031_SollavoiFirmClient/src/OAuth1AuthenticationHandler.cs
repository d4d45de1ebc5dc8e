using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client
{
    /// <summary>
    /// Signs each request with an OAuth 1.0 HMAC-SHA1 Authorization header: the consumer key and
    /// secret, and the site's API key as the token (no token secret).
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
            var oauth = new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                { "oauth_consumer_key", _consumerKey },
                { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_timestamp", ((long)(DateTimeOffset.UtcNow - iFirmServiceBase.Epoch).TotalSeconds).ToString() },
                { "oauth_token", _token },
                { "oauth_version", "1.0" }
            };
            oauth["oauth_signature"] = GetSignature(request.Method.Method, request.RequestUri, oauth, _consumerSecret);
            request.Headers.Authorization = new AuthenticationHeaderValue("OAuth", string.Join(", ", oauth.Select(p => $"{p.Key}=\"{Escape(p.Value)}\"")));
            return base.SendAsync(request, cancellationToken);
        }

        /// <summary>
        /// The signature over the method, the URL without its query, and the sorted oauth and query
        /// parameters, keyed by the consumer secret and an empty token secret.
        /// </summary>
        private static string GetSignature(string method, Uri requestUri, IDictionary<string, string> oauthParameters, string consumerSecret)
        {
            var parameters = oauthParameters.Where(p => p.Key != "oauth_signature").Select(p => Escape(p.Key) + "=" + Escape(p.Value))
                .Concat(requestUri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(q => q.Split(new[] { '=' }, 2))
                    .Select(q => Escape(Uri.UnescapeDataString(q[0])) + "=" + Escape(q.Length > 1 ? Uri.UnescapeDataString(q[1]) : string.Empty)))
                .OrderBy(p => p, StringComparer.Ordinal);
            var baseUrl = requestUri.GetLeftPart(UriPartial.Path);
            var signatureBase = method.ToUpperInvariant() + "&" + Escape(baseUrl) + "&" + Escape(string.Join("&", parameters));
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Escape(consumerSecret) + "&")))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(signatureBase)));
            }
        }

        private static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty).Replace("!", "%21").Replace("*", "%2A").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29");
        }

        private readonly string _consumerKey;
        private readonly string _consumerSecret;
        private readonly string _token;
    }
}
