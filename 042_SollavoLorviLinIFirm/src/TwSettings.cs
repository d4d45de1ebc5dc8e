/*
 * Extends the base iFirmSettings with map file, consumer, proxy and portal options. ApiKey and
 * SiteUrl have no properties of their own and are stored in the base class.
 */
using Sollavo.iFirm.Client.Settings;

namespace Sollavo.LorviLin.IFirm
{
	/// <inheritdoc cref="ITwSettings" />
	/// <inheritdoc cref="iFirmSettings" />
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("3C711D8E-6E07-4889-843F-F38EDD5D8667")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class TwSettings : iFirmSettings, ITwSettings
	{
		/// <inheritdoc />
		public string MapFilePath { get; set; }

		/// <inheritdoc />
		public string ConsumerKey { get; set; }

		/// <inheritdoc />
		public string ConsumerID { get; set; }

		/// <inheritdoc />
		public string ProxyUrl { get; set; }

		/// <inheritdoc />
		public bool EnableClientPortal { get; set; }

		/// <inheritdoc />
		public bool SendClientPortalInvite { get; set; }

		/// <inheritdoc />
		public bool UseProxy { get; set; }

		/// <summary>
		/// These explicit interface members forward to the base properties, so a value set through
		/// ITwSettings or through iFirmSettings is seen by both.
		/// </summary>
		string ITwSettings.ApiKey
		{
			get => base.ApiKey;
			set => base.ApiKey = value;
		}

		string ITwSettings.SiteUrl
		{
			get => base.SiteUrl;
			set => base.SiteUrl = value;
		}
	}
}
