using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Leads
{
    /// <summary>
    /// Implements the default Factory Interface for the audit data supply
    /// </summary>
    [ComVisible(true)]
    [Guid("068F3308-0407-47D0-8A65-B885C536B400")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DefaultLeadsDataSupplyFactory : ILeadsDataSupplyFactory
    {
        /// <inheritdoc />
        public ILeadsDataSupply CreateLeadsDataSupply()
        {
            // Every call returns a new, empty instance whose lists are null until something is
            // added.
            return new LeadsDataSupply();
        }
    }
}
