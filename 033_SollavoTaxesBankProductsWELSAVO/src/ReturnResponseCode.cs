using System.Runtime.InteropServices;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
	/// <summary>
	/// Server return codes.
	/// </summary>
    [Guid("A90A06D1-EDDA-4A63-88C8-8C84BF0695A1")]
    [ComVisible(true)]
    public enum ReturnResponseCode
    {
        /// <summary>
        /// Server error numbers. The values must match the numbers the server returns.
        /// </summary>
        NONE = 0,

        MB_COMMUNICATION_ERROR = 10003, // 10003 Communication error

        MB_REQUIRED_ELEMENT_NOT_FOUND = 10004, // 10004 Required element not found

        MB_TRAN_CANCELLED_NOT_SENT = 10018, // Tran cancelled, not sent

        MB_TRAN_CANCELLED_SENT_NOT_RECEIVED = 10019, // Tran cancelled, sent and not received

        MB_TRAN_CANCELLED_SENT_PARTIAL_RECEIVE = 10020, // Tran cancelled, sent and partial received

        MB_TRAN_CANCELLED_SENT_AND_RECEIVED = 10021, // Tran cancelled, sent and received

        MB_CONNECT_CANCELLED = 10022, // connect had been cancelled by close before finishing

        MB_TRANSACTION_TIMED_OUT = 10029, // Transaction timed out

        MB_APPLICATION_ERROR = 10033  // 10033 Application error
    }
}
