using Sollavo.iFirm.Client;

namespace Sollavo.LorviLin.IFirm
{
	/// <summary>
	/// Picks how iFirm is reached from the settings
	/// </summary>
	public static class CommunicationModeHelper
	{
		/// <summary>
		/// Through the proxy when <see cref="ITwSettings.UseProxy"/> is set, else directly to the site
		/// </summary>
		public static CommunicationMode GetMode(ITwSettings settings)
		{
			return settings.UseProxy ? CommunicationMode.ProxyToSite : CommunicationMode.DirectToSite;
		}
	}
}
