using System;
using Sollavo.iFirm.Client;

namespace Sollavo.LorviLin.IFirm
{
	/// <summary>
	/// Represents an iFirm OAuth 1.0 factory
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("7B856C99-B06D-4468-8CDD-E53555C39E3D")]
	public interface IOAuthFactory
	{
		/// <summary>
		/// Creates an iFirm OAuth factory from settings
		/// </summary>
		/// <param name="settings"></param>
		/// <returns>An instance of an <see cref="IOAuth1ServiceFactory"/></returns>
		IOAuth1ServiceFactory Create(
			ITwSettings settings);

		/// <summary>
		/// Creates an iFirm OAuth factory from an uri and consumer key
		/// </summary>
		/// <param name="uri"></param>
		/// <param name="consumerKey"></param>
		/// <returns>An instance of an <see cref="IOAuth1ServiceFactory"/></returns>
		IOAuth1ServiceFactory Create(
			Uri uri,
			string consumerKey);
	}
}
