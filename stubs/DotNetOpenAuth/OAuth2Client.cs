// Stand-in for DotNetOpenAuth's OAuth 2.0 client (DotNetOpenAuth.OAuth2), which NuGet does not
// serve here: an authorization state, the server's endpoints, and a client that signs requests
// with the access token as a Bearer header, first refreshing an expired token at the token
// endpoint with the refresh token and the client's credentials (RFC 6749, section 6).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace DotNetOpenAuth.OAuth2
{
    /// <summary>
    /// DotNetOpenAuth's IAuthorizationState also carries Callback, Scope, SaveChanges and Delete;
    /// this stub keeps only the four token members.
    /// </summary>
    public interface IAuthorizationState
    {
        string AccessToken { get; set; }
        DateTime? AccessTokenExpirationUtc { get; set; }
        DateTime? AccessTokenIssueDateUtc { get; set; }
        string RefreshToken { get; set; }
    }

    public class AuthorizationState : IAuthorizationState
    {
        public string AccessToken { get; set; }
        public DateTime? AccessTokenExpirationUtc { get; set; }
        public DateTime? AccessTokenIssueDateUtc { get; set; }
        public string RefreshToken { get; set; }
    }

    public class AuthorizationServerDescription
    {
        public Uri TokenEndpoint { get; set; }
        public Uri AuthorizationEndpoint { get; set; }
    }

    public class ProtocolException : Exception
    {
        public ProtocolException(string message) : base(message) { }
    }

    public class UserAgentClient
    {
        readonly AuthorizationServerDescription server;
        readonly string clientIdentifier, clientSecret;

        public UserAgentClient(AuthorizationServerDescription authorizationServer, string clientIdentifier = null, string clientSecret = null)
        {
            server = authorizationServer;
            this.clientIdentifier = clientIdentifier;
            this.clientSecret = clientSecret;
        }

        public void AuthorizeRequest(HttpWebRequest request, IAuthorizationState authorization)
        {
            request.Headers[HttpRequestHeader.Authorization] = "Bearer " + FreshToken(authorization);
        }

        /// <summary>An expired token is renewed here already, so the caller can save the new one.</summary>
        public DelegatingHandler CreateAuthorizingHandler(IAuthorizationState authorization, HttpMessageHandler innerHandler = null)
        {
            FreshToken(authorization);
            return new BearerTokenHandler(this, authorization, innerHandler ?? new HttpClientHandler());
        }

        /// <summary>
        /// DotNetOpenAuth's RefreshAuthorization also takes an optional skipIfUsefulLifeExceeds
        /// span and returns false, without refreshing, while the token has that much life left.
        /// This stub has no such parameter: it always posts the refresh and returns true.
        /// </summary>
        public bool RefreshAuthorization(IAuthorizationState authorization)
        {
            if (string.IsNullOrEmpty(authorization.RefreshToken))
                throw new ProtocolException("The access token has expired and there is no refresh token.");
            var body = new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", authorization.RefreshToken },
                { "client_id", clientIdentifier },
                { "client_secret", clientSecret },
            };
            using (var client = new HttpClient())
            {
                var response = client.PostAsync(server.TokenEndpoint, new FormUrlEncodedContent(body)).Result;
                var reply = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    throw new ProtocolException("The token endpoint refused the refresh: " + reply);
                var token = JObject.Parse(reply);
                authorization.AccessToken = (string)token["access_token"];
                authorization.RefreshToken = (string)token["refresh_token"] ?? authorization.RefreshToken;
                authorization.AccessTokenIssueDateUtc = DateTime.UtcNow;
                authorization.AccessTokenExpirationUtc = token["expires_in"] == null ? null : DateTime.UtcNow.AddSeconds((double)token["expires_in"]);
            }
            return true;
        }

        string FreshToken(IAuthorizationState authorization)
        {
            if (authorization.AccessTokenExpirationUtc.HasValue && authorization.AccessTokenExpirationUtc.Value.ToUniversalTime() <= DateTime.UtcNow)
                RefreshAuthorization(authorization);
            return authorization.AccessToken;
        }

        sealed class BearerTokenHandler : DelegatingHandler
        {
            readonly UserAgentClient client;
            readonly IAuthorizationState authorization;

            public BearerTokenHandler(UserAgentClient client, IAuthorizationState authorization, HttpMessageHandler innerHandler) : base(innerHandler)
            {
                this.client = client;
                this.authorization = authorization;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", client.FreshToken(authorization));
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
