/*
 * Read-only, COM-visible contract that pairs an item Name with its data, which is exposed through
 * an IInAdaptor.
 */
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("8451F731-9498-4866-9DB2-D5DED0525FED")]
    public interface ILeadsSupplyDataItemParams
    {
        string Name { get; }
        IInAdaptor ItemData { get; }
    }
}
