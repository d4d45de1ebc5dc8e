using System.Runtime.InteropServices;
using Sollavo.Taxes.eSignature.Model;
using Sollavo.Taxes.eSignature.Signix.Proxy;

namespace Sollavo.Taxes.eSignature.Signix.Model
{
    /// <summary>
    /// COM-visible wrapper over the reply to a document submission. Call Create before reading any
    /// property, since every getter reads the stored response and would throw a null reference
    /// before it is set.
    /// </summary>
    [ComVisible(true)]
    [Guid("926AECF9-5DCE-4698-BB45-3A0953EF85FF")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SignixESignatureRequestResponse : IESignatureSignixReqResponse, IESignatureReqResponse
    {
        SubmitDocumentRsType submitDocumentResponse;

        /// <summary>
        /// Keeps a reference to the given response rather than a copy, so later changes to it show
        /// through the getters. A null argument throws at once on the Data access below.
        /// </summary>
        public void Create(SubmitDocumentRsType response)
        {
            this.submitDocumentResponse = response;
            // Self-assignment that changes nothing, though it does dereference response, so a null
            // argument fails here instead of on first property read.
            response.Data = response.Data;
        }

        /// <summary>
        /// Response String message sent from the signix server.
        /// </summary>
        /// <returns>Response</returns>
        public string Response
        {
            get
            {
                return this.submitDocumentResponse.Status.StatusDesc;
            }
        }

        /// <summary>
        /// Response Code sent from the signix server.
        /// </summary>
        /// <returns>ResponseCode</returns>
        public string ResponseCode
        {   
            get
            {
                // Formats the status code with the current culture, so the text handed to COM
                // callers can differ between machines with different regional settings.
                return this.submitDocumentResponse.Status.StatusCode.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Document set id is used to query the api for status of the response.
        /// </summary>
        /// <returns>DocumentSetID</returns>
        public string DocumentSetID
        {
            get
            {
                // This getter and the other link and token getters below read Data without a
                // check, so they throw if the reply carried no Data element, for example on an
                // error status.
                return submitDocumentResponse.Data.DocumentSetID;
            }
        }

        /// <summary>
        /// This is the pickup token for the response.
        /// </summary>
        /// <returns>PickupToken</returns>
        public string PickupTokenField
        {
            get
            {
                return submitDocumentResponse.Data.PickupToken;
            }
        }

        /// <summary>
        /// This is the pickup link needs to be displayed on UI as one of the link to navigate to once submitter is completed filling Client/Signer information, client will be redirected to the link which is heer.
        /// </summary>
        /// <returns>PickupLink</returns>
        public string PickupLinkField
        {
            get
            {
                return submitDocumentResponse.Data.PickupLink;
            }
        }

        /// <summary>
        /// Workgroup token 
        /// </summary>
        /// <returns>WorkgroupToken</returns>
        public string WorkgroupTokenField
        {
            get
            {
                return submitDocumentResponse.Data.WorkgroupToken;
            }
        }

        /// <summary>
        /// Workgroup link 
        /// </summary>
        /// <returns>WorkgroupLink</returns>
        public string WorkgroupLinkField
        {
            get
            {
                return submitDocumentResponse.Data.WorkgroupLink;
            }
        }

        /// <summary>
        /// Submitter’s token
        /// </summary>
        /// <returns>SubmitterToken</returns>
        public string SubmitterTokenField
        {
            get
            {
                return submitDocumentResponse.Data.SubmitterToken;
            }
        }

        /// <summary>
        /// submitter's link ( this link needs to be displayed on the page as one of the link to navigate to.) This is the main link to give signature. Submitter gives his or her part of signature and after that client needs to redirect to this link.
        /// </summary>
        /// <returns> SubmitterLink</returns>
        public string SubmitterLinkField
        {
            get
            {
                return submitDocumentResponse.Data.SubmitterLink;
            }
        }

        /// <summary>
        /// Immediate mode is a feature provided by Signix. In Immediate mode we can directly sign without any signers or client being added to the document set or requests, this allows an immediate draw signature to be applied, saved, and printed to the document, so no user information is collected. 
        /// </summary>
        /// <returns>ImmediateModeLink</returns>
        public string ImmediateModeLinkField
        {
            get
            {
                return submitDocumentResponse.Data.ImmediateModeLink;
            }
        }

        /// <summary>
        /// Gets or sets the web service response XML
        /// </summary>
        public string ResponseXml { get; set; }

    }
}
