/*
 * Carries what one OAuth2 exchange needs: the site address, consumer key and secret, refresh and
 * access tokens, and the access token's optional expiry.
 */
using System;

namespace Sollavo.iFirm.Client.Authentication
{
    ///<summary>
    /// OAuth2 context interface.
    ///</summary>
    public interface IOAuth2Context
    {
        Uri SiteUri { get; set; }
        string ConsumerKey { get; set; }
        string ConsumerSecret { get; set; }
        string RefreshToken { get; set; }
        string AccessToken { get; set; }
        DateTimeOffset? AccessTokenExpiration { get; set; }
    }
}
