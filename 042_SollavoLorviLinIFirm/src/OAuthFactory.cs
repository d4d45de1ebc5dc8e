using System;
using Sollavo.iFirm.Client;

namespace Sollavo.LorviLin.IFirm
{
	/// <inheritdoc cref="IOAuthFactory" />
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class OAuthFactory : IOAuthFactory
	{
		/// <summary>
		/// The factory talks to the proxy at <see cref="ITwSettings.ProxyUrl"/> as <see cref="ITwSettings.ConsumerKey"/>
		/// </summary>
		public IOAuth1ServiceFactory Create(ITwSettings settings)
		{
			if (settings == null) {
				throw new ArgumentNullException(nameof(settings));
			}

			return Create(new Uri(settings.ProxyUrl), settings.ConsumerKey);
		}

		/// <inheritdoc />
		public IOAuth1ServiceFactory Create(Uri uri, string consumerKey)
		{
			return new OAuth1ServiceFactory(uri, consumerKey);
		}
	}
}
