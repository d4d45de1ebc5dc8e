/*
 * Checks that both arguments are present, then builds a DocumentService from the settings and the
 * OAuth service factory that oauthFactory.Create(settings) returns.
 */
using System;

namespace Sollavo.LorviLin.IFirm
{
	/// <inheritdoc cref="IDocumentServiceFactory" />
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class DocumentServiceFactory : IDocumentServiceFactory
	{
		/// <inheritdoc />
		public IDocumentService Create(ITwSettings settings, IOAuthFactory oauthFactory)
		{
			if (settings == null) {
				throw new ArgumentNullException(nameof(settings));
			}

			if (oauthFactory == null) {
				throw new ArgumentNullException(nameof(oauthFactory));
			}

			return new DocumentService(settings, oauthFactory.Create(settings));
		}
	}
}
