namespace Sollavo.LorviLin.IFirm
{
	/// <summary>
	/// Creates and returns an IDocumentService
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("DA6A69E5-14D1-4C48-A565-4D204E328362")]
	public interface IDocumentServiceFactory
	{
		/// <summary>
		/// Creates and returns an IDocumentService instance
		/// </summary>
		/// <param name="settings">ITwSettings instance</param>
		/// <param name="oauthFactory">IOAuthFactory instance</param>
		/// <returns>Instance of IDocumentService</returns>
		IDocumentService Create(ITwSettings settings,
			IOAuthFactory oauthFactory);
	}
}
