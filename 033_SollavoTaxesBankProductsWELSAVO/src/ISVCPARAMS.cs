/*
 * Read-only service parameters for one transaction, implemented by SvcParmsParams.
 */
namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    public interface ISvcParams
    {
        string ApplID { get; }

        string SvcID { get; }

        string SvcVer { get; }

        string RqstUUID { get; }

        string RoutingID { get; }
    }
}
