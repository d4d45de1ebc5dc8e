/*
 * Read-only user id and password pair, implemented by SecurityParams.
 */
namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    public interface ISecurityParams
    {
        string UsrID { get; }
        
        string Pwd { get; }
    }
}
