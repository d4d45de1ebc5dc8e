/*
 * Builds IJobService instances through OAuth 1 or OAuth 2 service factories. Create is supplied as
 * the constructor delegate, and the factory provides the base URL, the mode and the handler.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    using Authentication;
    using System;
    using System.ComponentModel.Composition;
    using System.Net.Http;
    using System.Threading.Tasks;

    public static class JobServiceExtensions
    {
        /// <summary>
        /// Exported for MEF composition. The default mode is DirectToSite.
        /// </summary>
        [Export]
        public static IJobService CreateJobService(this IOAuth1ServiceFactory serviceFactory, Uri siteUrl, string apiKey, CommunicationMode mode = CommunicationMode.DirectToSite)
        {
            // All three arguments are validated before the factory is called; an empty apiKey is
            // rejected just like a null one.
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
        /// Only the factory is validated; CreateAsync receives nothing but the Create delegate.
        /// </summary>
        public static Task<IJobService> CreateJobServiceAsync(this IOAuth2ServiceFactory serviceFactory)
        {
            if (serviceFactory == null)
            {
                throw new ArgumentNullException(nameof(serviceFactory));
            }

            return serviceFactory.CreateAsync(Create);
        }

        /// <summary>
        /// JobService's constructor throws ArgumentOutOfRangeException for any mode other than
        /// DirectToSite.
        /// </summary>
        internal static IJobService Create(Uri baseUrl, CommunicationMode mode, HttpMessageHandler authHandler)
        {
            return new JobService(baseUrl, mode, authHandler);
        }
    }
}
