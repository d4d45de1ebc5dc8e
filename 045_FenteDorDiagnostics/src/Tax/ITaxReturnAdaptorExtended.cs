using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Extends the common tax properties with extensions-specific properties.
    /// </summary>
    [
        ComVisible(true),
        Guid("9C406D36-33B2-4276-A8F6-C2241E17B531")
    ]
    public interface ITaxReturnAdaptorExtended : ITaxReturnAdaptor
    {
        /// <summary>
        /// Gets the extension type.
        /// </summary>
        ExtensionType ExtensionType { get; }

        /// <summary>
        /// Gets whether the extension is accepted (for all but NY which 
        /// has a partial acceptance).
        /// </summary>
        bool IsExtensionAccepted { get; }

        /// <summary>
        /// Gets whether the extension is pending.
        /// </summary>
        bool IsExtensionPending { get; }

        /// <summary>
        /// Gets whether the Federal 990-T 3-month (period 4) extension is accepted.
        /// </summary>
        bool Is990ThreeMonthExtensionAccepted { get; }
    }
}
