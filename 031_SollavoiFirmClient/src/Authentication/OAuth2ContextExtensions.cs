using System;

namespace Sollavo.iFirm.Client.Authentication
{
    public static class OAuth2ContextExtensions
    {
        /// <summary>
        /// An access token is valid while it is set and not known to have expired.
        /// </summary>
        public static bool HasValidAccessToken(this IOAuth2Context context)
        {
            return !string.IsNullOrEmpty(context.AccessToken)
                && (context.AccessTokenExpiration == null || context.AccessTokenExpiration > DateTimeOffset.UtcNow);
        }

        public static void ClearAccessToken(this IOAuth2Context context)
        {
            context.AccessToken = null;
            context.AccessTokenExpiration = null;
        }

        public static bool HasValidSiteUri(this IOAuth2Context context)
        {
            return context.SiteUri != null && context.SiteUri.IsAbsoluteUri;
        }
    }
}
