/*
 * Holds fixed OAuth 2 settings supplied by the caller: the site address, consumer key and secret,
 * and optional refresh and access tokens, all of which can be changed after construction.
 */
namespace Sollavo.iFirm.Client.Authentication
{
    using System;

    public class StaticOAuth2Context : IOAuth2Context
    {
        public StaticOAuth2Context(string consumerKey, string consumerSecret, Uri siteUri = null, string refreshToken = null, string accessToken = null)
        {
            this.SiteUri = siteUri;
            this.ConsumerKey = consumerKey;
            this.ConsumerSecret = consumerSecret;
            this.RefreshToken = refreshToken;
            this.AccessToken = accessToken;
        }

        public Uri SiteUri { get; set; }

        public string ConsumerKey { get; set; }

        public string ConsumerSecret { get; set; }

        public string RefreshToken { get; set; }

        public string AccessToken { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns it.
        /// </summary>
        public DateTimeOffset? AccessTokenExpiration { get; set; }
    }
}
