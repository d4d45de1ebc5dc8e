namespace Sollavo.Taxes.eSignature.Signix.Model
{
    /// <summary>
    /// The Signix face of the reply to a document submission (SignixESignatureRequestResponse).
    /// </summary>
    public interface IESignatureSignixReqResponse
    {
    }
}
