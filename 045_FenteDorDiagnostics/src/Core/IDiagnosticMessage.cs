using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
    /// Represents a diagnostic entry.
    [ComVisible(true), Guid("fa2cb64e-653e-4024-aea0-58dbb44f4ada")]
    public interface IDiagnosticMessage
    {
        /// Gets a value indicating the type of diagnostic entry.
        MessageType Type { get; }

        /// Gets a value containing diagnostic message.
        String Message { get; }

        /// Gets value containing diagnostic link to the tax return.
        IDiagnosticLink Link { get; }
    }
}
