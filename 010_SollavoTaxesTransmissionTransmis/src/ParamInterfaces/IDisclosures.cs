/*
 * Reports, as four read-only booleans, whether each disclosure was accepted.
 */
namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    public interface IDisclosures
    {
        bool BankAccepted { get; }
        bool AuditShieldAccepted { get; }
        bool FeeCollectAccepted { get; }
        bool RegionalOfficeAccepted { get; }

    }
}
