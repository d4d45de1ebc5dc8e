/*
 * Uploads documents to a contact's iFirm portal and finds contacts by TIN, blocking on each async
 * client call. The constructor builds a portal service and a contact service from the same site
 * URL and API key. Only the contact service follows the proxy setting. The UploadDocument
 * overloads that take a stream or a path end in the one that takes a media type, which passes the
 * portal enable and invite flags from the settings.
 */
using System;
using System.IO;
using System.Web;
using Sollavo.iFirm.Client;
using Sollavo.iFirm.Client.Contacts;
using Sollavo.iFirm.Client.Portal;

namespace Sollavo.LorviLin.IFirm
{
	/// <inheritdoc cref="IDocumentService" />
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class DocumentService : IDocumentService
	{
		/// <summary>
		/// The path overload sends this type whatever the file's extension.
		/// </summary>
		private const string PdfMediaType = "application/pdf";

		private readonly ITwSettings _settings;
		private readonly IPortalService _portalSvc;
		private readonly IContactService _contactSvc;

		/// <summary>
		/// The portal is only reached directly on the site; contacts are reached as the settings say.
		/// </summary>
		public DocumentService(ITwSettings settings, IOAuth1ServiceFactory oauthFactory)
		{
			_settings = settings;
			// new Uri throws if SiteUrl is null or not a valid absolute URI, so a bad setting
			// fails at construction.
			var siteUri = new Uri(settings.SiteUrl);
			_portalSvc = oauthFactory.CreatePortalService(siteUri, settings.ApiKey, CommunicationMode.DirectToSite);
			_contactSvc = oauthFactory.CreateContactService(siteUri, settings.ApiKey, CommunicationModeHelper.GetMode(settings));
		}

		/// <inheritdoc />
		public bool IsDocumentPortalEnabled()
		{
			// .Result blocks, and a failed call comes out as an AggregateException.
			return _portalSvc.GetPortalEnabledAsync().Result;
		}

		/// <inheritdoc />
		public void UploadDocument(int contactId, string fileName, string mediaType, Stream document)
		{
			_portalSvc.UploadDocumentAsync(contactId, fileName, mediaType, document, _settings.EnableClientPortal, _settings.SendClientPortalInvite).Wait();
		}

		/// <inheritdoc />
		public void UploadDocument(int contactId, string fileName, Stream document)
		{
			// The type comes from the extension, for example "return.pdf" gives application/pdf.
			UploadDocument(contactId, fileName, MimeMapping.GetMimeMapping(fileName), document);
		}

		/// <inheritdoc />
		public void UploadDocument(int contactId, string fileName)
		{
			// For example, "C:\\out\\Return.PDF" is uploaded under the name "Return", because the
			// .pdf check ignores case.
			var name = Path.GetFileName(fileName);
			if (name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)) {
				name = name.Substring(0, name.Length - 4);
			}

			using (var document = File.OpenRead(fileName)) {
				UploadDocument(contactId, name, PdfMediaType, document);
			}
		}

		/// <summary>
		/// Dashes in <paramref name="tin"/> do not count; 0 when iFirm has no contact with that TIN.
		/// </summary>
		public int GetContactId(string tin)
		{
			// For example, "12-3456789" is searched as "123456789". A null lookup result gives 0.
			return _contactSvc.GetByTinAsync(tin.Replace("-", "")).Result?.Id ?? 0;
		}
	}
}
