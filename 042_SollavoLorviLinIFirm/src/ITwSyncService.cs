using System;
using Sollavo.LorviLin.IFirm.Model;

namespace Sollavo.LorviLin.IFirm
{
	/// <summary>
	/// Interface to the iFirm Contact Sync Service
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("840E03C1-4869-4B09-A95B-72CCC10FE846")]
	public interface ITwSyncService
	{
		/// <summary>
		///  Returns an ITwService setting instance
		/// </summary>
		ITwSettings Settings { get; }


		/// <summary>
		/// Site URL of corresponding iFirm site
		/// </summary>
		string SiteUrl { get; }

		/// <summary>
		/// ApiKey to corresponding iFirm site
		/// </summary>
		string ApiKey { get; }

		/// <summary>
		/// Mapping xml file that's loaded by sync service
		/// </summary>
		string MapFilePath { get; }

		/// <summary>
		/// Initializes the sync service to use when talking to iFirm
		/// </summary>
		/// <param name="siteUrl">Site URL of corresponding iFirm site</param>
		/// <param name="apiKey">Corresponding ApiKey to the iFirm site</param>
		/// <param name="mapFilePath">Mapping xml file that's loaded by sync service</param>
		/// <param name="consumerId">DotNetOpenAuth ConsumerId</param>
		/// <param name="consumerKey">DotNetOpenAuth Consumer Key</param>
		/// <param name="proxyUrl">Proxy Url if used</param>
		/// <param name="useProxy">Whether to use proxy or not. Set this to true if using a proxy</param>
		void Initialize(
			string siteUrl,
			string apiKey,
			string mapFilePath,
			string consumerId,
			string consumerKey,
			string proxyUrl,
			bool useProxy = false);

		/// <summary>
		/// Initializes the sync service to use when talking to iFirm
		/// </summary>
		/// <param name="settings"></param>
		void Initialize(ITwSettings settings);


		/// <summary>
		/// Sync a contact when we open a return
		/// </summary>
		/// <param name="source">Current <see cref="ITaxReturnBinder"/> instance</param>
		void SyncOnOpen(ITaxReturnBinder source);

		/// <summary>
		/// Sync a contact when we close a return
		/// </summary>
		/// <param name="source">Current <see cref="ITaxReturnBinder"/> instance</param>
		void SyncOnClose(ITaxReturnBinder source);

		/// <summary>
		/// Tests whether a given tin currently exists or not
		/// </summary>
		/// <param name="tin"></param>
		/// <returns></returns>
		bool ContactExists(string tin);
	}
}
