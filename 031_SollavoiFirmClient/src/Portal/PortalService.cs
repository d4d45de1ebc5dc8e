/*
 * Calls the portal endpoints of the site's CRM API through the HttpClient inherited from
 * iFirmServiceBase. It reads whether the portal is enabled, uploads a document for a contact as
 * streamed multipart form data, and builds a relative portal URL for a contact. Only
 * direct-to-site communication is accepted.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Portal
{
    public class PortalService : iFirmServiceBase, IPortalService
    {
        public PortalService(Uri baseUrl, CommunicationMode mode, HttpMessageHandler authHandler = null)
            : base(baseUrl, GetBaseUrlPath(mode), authHandler)
        {
        }

        /// <summary>
        /// Runs inside the base constructor call, so an unsupported mode throws before any
        /// HttpClient exists. The trailing slash makes relative paths such as "portal" append after
        /// "1.0/" instead of replacing that segment.
        /// </summary>
        private static String GetBaseUrlPath(CommunicationMode mode)
        {
            if (mode == CommunicationMode.DirectToSite)
                return "/crm/api/1.0/";
            throw new ArgumentOutOfRangeException("mode", "Unsupported mode specified.");
        }

        public async Task<bool> GetPortalEnabledAsync()
        {
            HttpResponseMessage response = await this.Client.GetAsync("portal");
            // Any non-success status throws HttpRequestException here, before the body is read.
            response.EnsureSuccessStatusCode();
            PortalEnabledResponse data = await response.Content.ReadAsAsync<PortalEnabledResponse>().ConfigureAwait(false);
            return data.Enabled;
        }

        public async Task UploadDocumentAsync(int contactId, string filename, string mediaType, Func<System.IO.Stream, HttpContent, System.Net.TransportContext, Task> asyncDocumentWriter, bool enableClientPortalSpace = false, bool sendPortalInvite = false)
        {
            var content = new MultipartContent("form-data");
            // PushStreamContent calls asyncDocumentWriter while the request body is being written,
            // so the document is produced during the send.
            var pushContent = new PushStreamContent(asyncDocumentWriter);
            string query = BuildQueryString(enableClientPortalSpace, sendPortalInvite);

            pushContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { FileName = filename };
            pushContent.Headers.ContentType = new MediaTypeHeaderValue(mediaType);
            content.Add(pushContent);

            HttpResponseMessage response = await Client.PostAsync($"portaldocument/{contactId}{query}", content).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
        }

        public static Uri GetRelativePortalUrl(int contactId)
        {
            return new Uri($"/#/crm/client_portal_documents?clientId={contactId}", UriKind.Relative);
        }

        /// <summary>
        /// Both flags true give "?enableClientPortalSpace=true&amp;sendPortalInvite=true", and only
        /// sendPortalInvite gives "?sendPortalInvite=true". With neither flag the result is empty,
        /// so the upload path is just "portaldocument/{contactId}".
        /// </summary>
        private string BuildQueryString(bool enableClientPortalSpace, bool sendPortalInvite)
        {
            var stringBuilder = new StringBuilder();
            var separator = "?";

            if (enableClientPortalSpace)
            {
                stringBuilder.Append("?enableClientPortalSpace=true");
                separator = "&";
            }
            if (sendPortalInvite)
            {
                stringBuilder.Append(separator).Append("sendPortalInvite=true");
            }
            return stringBuilder.ToString();
        }
    }
}
