using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
    ///
    /// Marks an object that a diagnostic message links to: a module, form or entry of the tax return.
    ///
    [ComVisible(true)]
    public interface IDiagnosticLink
    {
    }
}
