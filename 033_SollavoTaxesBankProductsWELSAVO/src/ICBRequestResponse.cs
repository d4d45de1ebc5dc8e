using System.Runtime.InteropServices;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    /// <summary>
    /// COM-visible outcome of one request: envelope, service and message status, the account
    /// number, and errors.
    /// </summary>
    [Guid("6BBD5D75-B84B-418E-B336-23C10F2EF5DA")]
    [ComVisible(true)]
    public interface ICBRequestResponse
    {
        /// <summary>
        /// Status of the envelope
        /// </summary>
        [DispId(1)]
        ReturnCode EnvelopeStatus {get;}

        /// <summary>
        /// Status of the server service that is requested.
        /// </summary>
        [DispId(2)]
        ReturnCode SvcStatus {get;}

        /// <summary>
        /// Status of the message
        /// </summary>
        [DispId(3)]
        ReturnCode MsgStatus {get;}

        /// <summary>
        /// DDAAccountNumber
        /// </summary>
        [DispId(4)]
        string DDAAccountNumber {get;}

        /// <summary>
        /// Collection of responses
        /// </summary>
        [DispId(5)]
        IResponseErrorCollection Errors {get;}
    }
}
