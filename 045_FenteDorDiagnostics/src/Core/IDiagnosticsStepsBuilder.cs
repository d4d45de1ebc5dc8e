using System.Collections.Generic;

namespace FenteDor.Diagnostics.Core
{
    ///
    /// Represents an object used to generically build diagnostic steps list.
    /// 
    /// 
    /// Generic type. Defines the context used to preform diagnostics.
    /// 
    public interface IDiagnosticsStepsBuilder<T>
    {
        /// Builds a list of diagnostic steps .
        /// 
        /// <param name="context">Diagnostic context object</param>
        /// 
        /// IEnumerable collection of diagnostic steps.
        /// 
        IEnumerable<IDiagnosticsStep> BuildDiagnosticSteps(T context);
    }
}
