using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Leads
{
    /// <summary>
    /// Define the Factory Interface for the audit data supply
    /// </summary>
    [ComVisible(true)]
    [Guid("478031B0-5DB6-477B-AB9A-F6933892F441")]
    public interface ILeadsDataSupplyFactory
    {
        /// <summary>
        /// Creates the LEADS Data Supply object
        /// </summary>
        ILeadsDataSupply CreateLeadsDataSupply();
    }
}
