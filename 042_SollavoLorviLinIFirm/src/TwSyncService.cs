/*
 * Wraps the iFirm contact sync for callers that hold a tax return binder. Initialize must run
 * first: it checks every required setting and builds the contact service and a SyncService that
 * uses TwContactFinder over the map file. SyncOnOpen, SyncOnClose and ContactExists check the
 * initialized flag, then block on the asynchronous client calls.
 */
using System;
using System.Net;
using Sollavo.iFirm.Client;
using Sollavo.iFirm.Client.Contacts;
using Sollavo.LorviLin.IFirm.Model;

namespace Sollavo.LorviLin.IFirm {
	/// <inheritdoc cref="ITwSyncService" />
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("67714802-3A9B-4EF2-AA42-365DE7ECEA9F")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class TwSyncService : ITwSyncService
	{
		private ITwSettings _settings;
		private IContactService _contactSvc;
		private SyncService<ITaxReturnBinder> _syncSvc;
		private bool _isInitialized;

		/// <inheritdoc />
		public string SiteUrl => _settings.SiteUrl;

		/// <inheritdoc />
		public string ApiKey => _settings.ApiKey;

		/// <inheritdoc />
		public string MapFilePath => _settings.MapFilePath;

		/// <summary>
		/// _settings is null until Initialize runs, so this property returns null and SiteUrl,
		/// ApiKey and MapFilePath throw NullReferenceException until then.
		/// </summary>
		public ITwSettings Settings => _settings;

		/// <inheritdoc />
		public void Initialize(
			string siteUrl,
			string apiKey,
			string mapFilePath,
			string consumerId,
			string consumerKey,
			string proxyUrl,
			bool useProxy = false)
		{
			// EnableClientPortal and SendClientPortalInvite stay false when this overload is used.
			var settings = new TwSettings {
				ApiKey = apiKey,
				SiteUrl = siteUrl,
				MapFilePath = mapFilePath,
				ConsumerID = consumerId,
				ConsumerKey = consumerKey,
				ProxyUrl = proxyUrl,
				UseProxy = useProxy
			};
			Initialize(settings);
		}

		/// <inheritdoc />
		public void Initialize(ITwSettings settings)
		{
			if (settings == null) {
				throw new ArgumentNullException(nameof(settings));
			}

			if (string.IsNullOrEmpty(settings.ApiKey)) {
				throw new ArgumentOutOfRangeException(nameof(ApiKey));
			}

			if (string.IsNullOrEmpty(settings.SiteUrl)) {
				throw new ArgumentOutOfRangeException(nameof(SiteUrl));
			}

			if (string.IsNullOrEmpty(settings.MapFilePath)) {
				throw new ArgumentOutOfRangeException(nameof(MapFilePath));
			}

			// ProxyUrl is required even when UseProxy is false.
			if (string.IsNullOrEmpty(settings.ProxyUrl)) {
				throw new ArgumentOutOfRangeException(nameof(settings.ProxyUrl));
			}

			if (string.IsNullOrEmpty(settings.ConsumerID)) {
				throw new ArgumentOutOfRangeException(nameof(settings.ConsumerID));
			}

			if (string.IsNullOrEmpty(settings.ConsumerKey)) {
				throw new ArgumentOutOfRangeException(nameof(settings.ConsumerKey));
			}

			// The OR adds TLS 1.2 to the protocols already enabled, and the setting is
			// process-wide.
			ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

			// The settings are stored before the URIs are parsed, so a malformed SiteUrl or
			// ProxyUrl throws after the settings are replaced but before the services are rebuilt.
			_settings = settings;
			var siteUri = new Uri(_settings.SiteUrl);
			var proxyUri = new Uri(_settings.ProxyUrl);
			IOAuth1ServiceFactory oauthFactory = new OAuthFactory().Create(_settings);
			var communicationMode = CommunicationModeHelper.GetMode(settings);
			_contactSvc = oauthFactory.CreateContactService(siteUri, _settings.ApiKey,communicationMode );
			_syncSvc = new SyncService<ITaxReturnBinder>(
				new TwContactFinder(_settings.MapFilePath),
				new ContactDiffEvaluatorFactory<ITaxReturnBinder>(),
				new SyncContactViewModelFactory(),
				new NewThreadSyncPresenter());

			// The flag is set last, so the guards pass only after every step above has succeeded.
			_isInitialized = true;
		}

		/// <inheritdoc />
		public void SyncOnOpen(ITaxReturnBinder source)
		{
			if (source == null) {
				throw new ArgumentNullException(nameof(source));
			}

			if (!_isInitialized) {
				throw new SyncServiceException("service has not been initialized.");
			}

			// Wait blocks the calling thread until the sync finishes, and failures surface wrapped
			// in an AggregateException.
			_syncSvc.SyncOnOpenAsync(_contactSvc, source).Wait();
		}

		/// <inheritdoc />
		public void SyncOnClose(ITaxReturnBinder source)
		{
			if (source == null) {
				throw new ArgumentNullException(nameof(source));
			}

			if (!_isInitialized) {
				throw new SyncServiceException("service has not been initialized.");
			}

			_syncSvc.SyncOnCloseAsync(_contactSvc, source).Wait();
		}

		/// <inheritdoc />
		public bool ContactExists(string tin)
		{
			if (!_isInitialized) {
				throw new SyncServiceException("service has not been initialized.");
			}

			// Dashes are removed before the lookup, so "12-3456789" is sent as "123456789". Result
			// blocks the caller, and a null tin throws NullReferenceException.
			return _contactSvc.GetByTinAsync(tin.Replace("-", "")).Result != null;
		}
	}
}
