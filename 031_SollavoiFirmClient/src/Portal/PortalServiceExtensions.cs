/*
 * Builds portal service instances from OAuth1 or OAuth2 service factories and adds a stream-based
 * upload helper. Both factory paths check their arguments, then hand the internal Create method to
 * the factory as the callback that wraps a base URL, communication mode and authentication handler
 * into a PortalService.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Portal
{
    public static class PortalServiceExtensions
    {
        [Export]
        public static IPortalService CreatePortalService(this IOAuth1ServiceFactory serviceFactory, Uri siteUrl, string apiKey, CommunicationMode mode = CommunicationMode.DirectToSite)
        {
            if (serviceFactory == null)
                throw new ArgumentNullException("serviceFactory", "serviceFactory is null.");
            if (siteUrl == null)
                throw new ArgumentNullException("siteUrl", "siteUrl is null.");
            // Both null and "" are rejected, unlike siteUrl, which only fails on null.
            if (String.IsNullOrEmpty(apiKey))
                throw new ArgumentException("apiKey is null or empty.", "apiKey");

            return serviceFactory.Create<IPortalService>(Create, siteUrl, apiKey, mode);
        }

        public static Task<IPortalService> CreatePortalServiceAsync(this IOAuth2ServiceFactory serviceFactory)
        {
            if (serviceFactory == null)
                throw new ArgumentNullException("serviceFactory");

            return serviceFactory.CreateAsync<IPortalService>(Create);
        }

        internal static IPortalService Create(Uri baseUrl, CommunicationMode mode, HttpMessageHandler authHandler)
        {
            return new PortalService(baseUrl, mode, authHandler);
        }

        public static Task UploadDocumentAsync(this IPortalService service, int contactId, string filename, string mediaType, Stream document, bool enableClientPortalSpace = false, bool sendPortalInvite = false)
        {
            // The lambda copies the document from its current position into output and then closes
            // output; the caller's document stream isn't closed here, so it must stay readable
            // until the returned task finishes.
            return service.UploadDocumentAsync(contactId, filename, mediaType, async (output, content, context) => { await document.CopyToAsync(output); output.Close(); }, enableClientPortalSpace, sendPortalInvite);
        }
    }
}
