using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Opaque interface that represents the binder. The object implementing this
    /// interface must support the IEnumerable interface, that presents a
    /// list of ITaxReturnAdaptor, formerly DiagnosticResult.
    /// </summary>
    [ComVisible(true)]
    [Guid("13b3cc9e-c29c-469f-a349-59b0dbf2ede9")]
    public interface ITaxBinderDiagnosticContext : IEnumerable
    {
        /// <summary>
        /// Gets the opaque interface (filter) binder diagnostic status object.
        /// </summary>
        BinderStatus Status { get; }

        /// <summary>
        /// Gets the opaque interface (filter) results list object.
        /// </summary>
        IEnumerable Results { get; }

        /// <summary>
        /// Gets a count of 0 or higher of binder returns.
        /// </summary>
        int ReturnCount { get; }

        /// <summary>
        /// Gets the return indexed by the given module name, or undefined object 
        /// when return is undefined.
        /// </summary>
        ITaxReturnDiagnosticContext this[string moduleName] { get; }

        /// <summary>
        /// Gets the tax return with the given index, or undefined when  index 
        /// is invalid..
        /// </summary>
        ITaxReturnDiagnosticContext this[int index] { get; }

        /// <summary>
        /// Not COM visible, returns an IEnumerable of the diagnostic messages.
        /// Unfortunately, we cannot re-issue the generic IEnumerable version
        /// as it is a violation of Microsoft interoperability. We used the
        /// Results2 property instead.
        /// </summary>
        [ComVisible(false)]
        IEnumerable<IDiagnosticMessage> Results2 { get; }
    }
}
