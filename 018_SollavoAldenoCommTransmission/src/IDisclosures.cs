/*
 * Read-only flags that report whether each of four disclosures was accepted.
 */
namespace Sollavo.Aldeno.Comm.Transmission
{
	public interface IDisclosures
	{
        bool BankAccepted{get;}
        bool AuditShieldAccepted { get;}
        bool FeeCollectAccepted { get; }
        bool RegionalOfficeAccepted { get; }
	}
}
