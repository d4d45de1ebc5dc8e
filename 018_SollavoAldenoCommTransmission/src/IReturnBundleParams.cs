/*
 * A COM-visible, read-only contract of four strings for a return: TaxpayerTin, ClientReturnName,
 * ClientReturnId and TaxYear. TaxYear is held as text, not as a number.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
	[Guid("181058a7-5f5c-4875-9a6b-bbc8f7f7878b"), ComVisible(true)]
	public interface IReturnBundleParams
	{
        string TaxpayerTin  { get;}

        string ClientReturnName { get;}

        string ClientReturnId { get;}

        string TaxYear{ get;}
	}
}
