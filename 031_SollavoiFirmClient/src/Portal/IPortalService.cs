using System;
using System.IO;
using System.Net.Http;
using System.Net;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Portal
{
    /// <summary>
    /// Interface for a service client performing operations with client documents portal.
    /// </summary>
    public interface IPortalService
    {
        /// <summary>
        /// Gets whether the client portal is enabled
        /// </summary>
       Task<bool> GetPortalEnabledAsync();

        /// <summary>
        /// The content is written through a callback. By default the client portal space is not
        /// enabled and no invite is sent.
        /// </summary>
        Task UploadDocumentAsync(int contactId, string filename, string mediaType, Func<Stream, HttpContent, TransportContext, Task> asyncDocumentWriter,bool enableClientPortalSpace=false,bool sendPortalInvite=false);
    }
}
