/*
 * Exposes a package item's data to COM clients as one read-only IInAdaptor, like IMailItemParams
 * but under its own Guid.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [ComVisible(true)]
    [Guid("a0e44c6b-3f5c-4ab3-b0db-d3ca1a1edfe0")]
    public interface IPackageItemParams
    {
        IInAdaptor ItemData {
	        get;
        }
    }
}
