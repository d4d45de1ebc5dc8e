using System.IO;

namespace Sollavo.LorviLin.IFirm
{
	/// <summary>
	/// Interface to document upload service
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("BA22793C-A925-43E5-91E6-2C572374991E")]
	public interface IDocumentService
	{
		/// <summary>
		/// Checks to see if our firm has the portal enabled.
		/// </summary>
		/// <returns></returns>
		bool IsDocumentPortalEnabled();


		/// <summary>
		/// Upload a document.
		///
		/// Media Type is spec here as a hard coded value
		/// </summary>
		/// <param name="contactId">The contact that has access to iFirm Client Folder</param>
		///<param name="fileName">The desc for file name to display in iFirm</param>
		/// <param name="mediaType">Mediatype of file name</param>
		/// <param name="document">Input stream representing document to upload</param>
		void UploadDocument(int contactId, string fileName, string mediaType, Stream document);

		/// <summary>
		/// Upload a document.
		///
		/// Media Type is determined from the file name specified
		/// </summary>
		/// <param name="contactId">The contact that has access to iFirm Client Folder</param>
		///<param name="fileName">The desc for file name to display in iFirm</param>
		/// <param name="document">Input stream representing document to upload</param>
		void UploadDocument(int contactId, string fileName, Stream document);

		/// <summary>
		/// Uploads a PDF file to iFirm.
		///
		/// <remarks>fileName is stripped of any .pdf file extension</remarks>
		/// </summary>
		/// <param name="contactId">The contact that has access to iFirm Client Folder</param>
		/// <param name="fileName">File Name of file to PDF</param>
		void UploadDocument(int contactId, string fileName);


		/// <summary>
		/// Gets a contact's id by TIN
		/// </summary>
		/// <param name="tin">The TIN of the contact</param>
		/// <returns>The iFirm contact's id</returns>
		int GetContactId(string tin);
	}
}
