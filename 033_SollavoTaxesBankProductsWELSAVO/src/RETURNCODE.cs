using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
	/// <summary>
	/// Overall status values. MB_UNSENT marks a request that never reached the server, and the
	/// account flow continues regardless.
	/// </summary>
	[Guid("489BF0ED-2E41-4C02-B571-FB3F2041A6CA")]
    [ComVisible(true)]
	public enum ReturnCode{
		
		/// <summary>
		/// Member returns to indicate error with processing.
		/// </summary>
		MB_ERROR = -1,
		
		/// <summary>
		/// Member is returning to indicate successful processing.
		/// </summary>
		MB_SUCCESS = 0,
		
		/// <summary>
		/// Member returns to indicate communications with the MELRILIX FinancailConnect server service has not been sent;  Bank account production flow should continue regardless of sever success/error status.
		/// </summary>
		MB_UNSENT = 1}
}
