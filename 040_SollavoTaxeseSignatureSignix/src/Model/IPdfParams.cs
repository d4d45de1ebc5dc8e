namespace Sollavo.Taxes.eSignature.Signix.Model
{
    /// <summary>
    /// The PDF parameters of a request (ISignixESignatureRequest.PdfInfo).
    /// </summary>
    public interface IPdfParams
    {
    }
}
