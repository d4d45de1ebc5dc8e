/*
 * Builds IFirmService instances through OAuth 1 or OAuth 2 service factories. Create is passed as
 * the constructor delegate, so the factory supplies the base URL, the mode and the authenticating
 * handler.
 */
namespace Sollavo.iFirm.Client.Firm
{
    using System;
    using Authentication;
    using System.ComponentModel.Composition;
    using System.Net.Http;
    using System.Threading.Tasks;

    public static class FirmServiceExtensions
    {
        /// <summary>
        /// The default mode is DirectToSite, the only mode FirmService supports.
        /// </summary>
        [Export]
        public static IFirmService CreateFirmService(this IOAuth1ServiceFactory serviceFactory, Uri siteUrl, string apiKey, CommunicationMode mode = CommunicationMode.DirectToSite)
        {
            // All three arguments are checked before the factory is touched; an empty apiKey fails
            // just like a null one.
            if (serviceFactory == null)
            {
                throw new ArgumentNullException(nameof(serviceFactory));
            }

            if (siteUrl == null)
            {
                throw new ArgumentNullException(nameof(siteUrl));
            }

            if (string.IsNullOrEmpty(apiKey))
            {
                throw new ArgumentException($"{nameof(apiKey)} is null or empty.", nameof(apiKey));
            }

            return serviceFactory.Create(Create, siteUrl, apiKey, mode);
        }

        /// <summary>
        /// No site, key or mode is passed here; CreateAsync receives only the Create delegate.
        /// </summary>
        public static Task<IFirmService> CreateFirmServiceAsync(this IOAuth2ServiceFactory serviceFactory)
        {
            if (serviceFactory == null)
            {
                throw new ArgumentNullException(nameof(serviceFactory));
            }

            return serviceFactory.CreateAsync(Create);
        }

        /// <summary>
        /// Any mode other than DirectToSite makes this throw through FirmService's constructor.
        /// </summary>
        internal static IFirmService Create(Uri baseUrl, CommunicationMode mode, HttpMessageHandler authHandler)
        {
            return new FirmService(baseUrl, mode, authHandler);
        }
    }
}
