/*
 * Identifies a return bundle for COM clients; all four values, TaxYear included, are read-only
 * strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [ComVisible(true)]
    [Guid("181058a7-5f5c-4875-9a6b-bbc8f7f7878b")]
    public interface IReturnBundleParams
    {
        string TaxpayerTin { get; }
        string ClientReturnName { get; }
        string ClientReturnId { get; }
        string TaxYear { get; }
    }
}
