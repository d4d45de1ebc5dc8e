/*
 * Gives COM clients a package's transmitting client id, product id and product version as
 * read-only values.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [ComVisible(true)]
    [Guid("8e62e5bd-784e-405c-bb4d-4b70e5b2d65d")]
    public interface IPackageParams
    {
        string XmitClientId { get; }
        int ProductId { get; }
        string ProductVersion { get; }
    }
}
