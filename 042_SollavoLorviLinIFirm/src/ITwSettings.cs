namespace Sollavo.LorviLin.IFirm
{
	/// <summary>
	/// Represents a settings class for ITwSyncService and IDocumentService
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("68B80D1F-C448-4725-A990-7DCA30B3729C")]
	public interface ITwSettings
	{
		/// <summary>
		/// ApiKey to corresponding iFirm site
		/// </summary>
		string ApiKey { get; set; }

		/// <summary>
		/// Site URL of corresponding iFirm site
		/// </summary>
		string SiteUrl { get; set; }

		/// <summary>
		/// Mapping xml file that's loaded by sync service
		/// </summary>
		string MapFilePath { get; set; }

		/// <summary>
		/// Consumer Key
		/// </summary>
		string ConsumerKey { get; set; }

		/// <summary>
		/// Consumer ID
		/// </summary>
		string ConsumerID { get; set; }

		/// <summary>
		/// Proxy URL (if <see cref="UseProxy"/> is true)
		/// </summary>
		string ProxyUrl { get; set; }

		/// <summary>
		/// Whether the client portal is enabled
		/// </summary>
		bool EnableClientPortal { get; set; }

		/// <summary>
		/// Whether a client portal invite is sent
		/// </summary>
		bool SendClientPortalInvite { get; set; }

		/// <summary>
		/// If true will use <see cref="ProxyUrl"/>
		/// </summary>
		bool UseProxy { get; set; }
	}
}
