/*
 * Hands COM clients an item's data as one read-only IInAdaptor, its only member.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [ComVisible(true)]
    [Guid("37E32D64-6E61-4920-93F6-260B9D0F5191")]
    public interface IMailItemParams
    {
        IInAdaptor ItemData { get; }
    }
}
