/*
 * Reads and stores the site URL and API key pair through a settings endpoint under the proxy URL.
 * Both calls use an empty relative URI, so they hit the base address itself, and a failing status
 * throws HttpRequestException.
 */
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Settings
{
    public class SettingsService : iFirm.Client.Settings.ISettingsService
    {
        public SettingsService(Uri proxyUrl, HttpMessageHandler messageHandler = null)
        {
            // Setting Path replaces any path the proxy URL already had.
            var ub = new UriBuilder(proxyUrl){ Path = "api/1.0/settings/" };
            if (messageHandler == null)
                this._client = new HttpClient();
            else this._client = new HttpClient(messageHandler);
            this._client.BaseAddress = ub.Uri;
        }

        public async Task StoreSettingsAsync(Uri siteUrl, string apiKey)
        {
            // A site URL ending in '/' is stored without its trailing slashes.
            var payload = new SettingsResponse  { Settings =  new iFirmSettings{ SiteUrl = siteUrl.ToString().TrimEnd('/'), ApiKey = apiKey } };
            var response = await _client.PutAsync(string.Empty, payload, new JsonMediaTypeFormatter()).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
        }

        public async Task<iFirmSettings> GetSettingsAsync()
        {
            HttpResponseMessage response = await _client.GetAsync(string.Empty).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            SettingsResponse settings = await response.Content.ReadAsAsync<SettingsResponse>().ConfigureAwait(false);
            return settings.Settings;
        }

        public void Dispose()
        {
           // An HttpClient built over a passed-in handler disposes that handler too.
           _client.Dispose();
        }

        private readonly HttpClient _client;
    }
}
