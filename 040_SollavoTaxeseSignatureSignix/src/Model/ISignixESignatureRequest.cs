/*
 * Declares COM-visible contracts for a Signix signature request: one extends the general request
 * with the ERO details, PDF parameters and participant builder, the PDF in raw and encoded form,
 * and the proxy request parts; the other holds the ERO's identifying values.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.eSignature.Model;
using Sollavo.Taxes.eSignature.Signix.Proxy;

namespace Sollavo.Taxes.eSignature.Signix.Model
{
    [ComVisible(true), Guid("4DC53D24-AA09-4205-A28A-A8C59C14DA4F")]
    public interface ISignixESignatureRequest : IESignatureRequest
    {
        ISignixEroDetails EroData { get; }
        IPdfParams PdfInfo { get; }
        IParticipantBuilder ParticipantBuilder { get; }

        /// <summary>
        /// EroData, PdfInfo and ParticipantBuilder have no setters, so this method is the
        /// interface's only way to supply them.
        /// </summary>
        void CreateNewRequest(ISignixEroDetails ero, IPdfParams pdfParams, IParticipantBuilder participantBuilder);
        byte[] PdfBytes { get; }
        string EncodedPdf { get; }
        bool IsTest { get; set; }
        bool OverrideUri { get; set; }
        string Uri { get; set; }
        SubmitDocumentRqType Request { get; }
        SubmitDocumentCustInfoType CustInfo { get; }
        SubmitDocumentDataType DocumentData { get; }
    }

    [ComVisible(true), Guid("334B5C2C-681D-4E57-A198-6D23E78C810C")]
    public interface ISignixEroDetails
    {
        /// <summary>
        /// Only Efin can be set later; the other four values come in only through this method.
        /// </summary>
        void Create(string clientID, string preparerName, string preparerEmail, string eroId);

        string ClientId { get; }
        string EroId { get; }
        string PreparerName { get; }
        string PreparerEmail { get; }
        string Efin { get; set; }
    }
}
