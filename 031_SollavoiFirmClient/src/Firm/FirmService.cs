/*
 * Reads firm details and module licence flags over HTTP. The constructor picks the API path for
 * the communication mode and hands it, with the base URL and the authenticating handler, to the
 * shared service base. Each call issues a GET, throws on a non-success status and unwraps one
 * property of a FirmDetailsResponse.
 */
namespace Sollavo.iFirm.Client.Firm
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class FirmService : iFirmServiceBase, IFirmService
    {
        public FirmService(Uri baseUrl, CommunicationMode mode, HttpMessageHandler authHandler)
            : base(baseUrl, GetBaseUrlPath(mode), authHandler)
        {
        }

        /// <summary>
        /// Only DirectToSite is accepted. ProxyToSite raises NotSupportedException and any other
        /// value raises ArgumentOutOfRangeException, both during construction.
        /// </summary>
        private static string GetBaseUrlPath(CommunicationMode mode)
        {
            switch (mode)
            {
                case CommunicationMode.ProxyToSite:
                    throw new NotSupportedException($"This implementation of the {nameof(IFirmService)} is only compatible with the {CommunicationMode.DirectToSite} mode.");
                case CommunicationMode.DirectToSite:
                    return "fe/api/us/1.0/";
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), "Unsupported mode specified.");
            }
        }

        public async Task<FirmDetails> GetAsync()
        {
            var response = await Client.GetAsync("firm").ConfigureAwait(false);

            // Any non-2xx status throws here, before the body is read.
            response.EnsureSuccessStatusCode();

            var firmDetailsResponse = await response.Content.ReadAsAsync<FirmDetailsResponse>().ConfigureAwait(false);

            return firmDetailsResponse.Firm;
        }

        public async Task<ModuleLicenseDetails> GetModuleLicenses()
        {
            var response = await Client.GetAsync("modulelicenses").ConfigureAwait(false);

            response.EnsureSuccessStatusCode();

            // The licence call reuses the firm response wrapper and reads only its
            // ModuleLicenseDetail property.
            var moduleLicenseDetailResponse = await response.Content.ReadAsAsync<FirmDetailsResponse>().ConfigureAwait(false);

            return moduleLicenseDetailResponse.ModuleLicenseDetail;
        }
    }
}
