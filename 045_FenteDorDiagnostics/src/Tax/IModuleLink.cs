using System.Runtime.InteropServices;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    ///
    /// Represents a link to a part(module) of tax return.
    /// 
    [ComVisible(true), Guid("86ff09fb-9b91-44ef-8efa-a4311667a174")]
    public interface IModuleLink : IDiagnosticLink
    {
        /// <summary>
        /// Settable here, unlike the read-only members of IEntryLink.
        /// </summary>
        string ModuleName { get; set; }
    }
}
