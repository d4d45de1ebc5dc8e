using System;
using System.Collections.Generic;

namespace FenteDor.Diagnostics.Core
{
    ///
    /// Represents the Diagnostics Engine object that builds and
    /// executes all diagnostic steps.
    /// 
    /// 
    /// Generic type. Defines  context used to perform diagnostics.
    /// 
    internal class DiagnosticsEngine<T>
    {
        private readonly IDiagnosticsStepsBuilder<T> _diagnosticsStepsBuilder;

        /// <summary>
        /// The builder is required up front, so Diagnose never has to check it.
        /// </summary>
        internal DiagnosticsEngine(IDiagnosticsStepsBuilder<T> stepsBuilder)
        {
            if (stepsBuilder == null)
            {
                throw new ArgumentNullException("stepsBuilder");
            }
            _diagnosticsStepsBuilder = stepsBuilder;
        }

        ///
        /// Performs all evaluation specified in diagnostic steps.
        /// 
        /// 
        /// Diagnostic context object.
        /// 
        public void Diagnose(T context)
        {
            // For a reference type this rejects null. For a value type it also rejects the default
            // value, such as 0 for int.
            if (EqualityComparer<T>.Default.Equals(context, default(T)))
            {
                throw new ArgumentNullException("context");
            }

            IEnumerable<IDiagnosticsStep> steps = _diagnosticsStepsBuilder.BuildDiagnosticSteps(context);
            // Steps run in the order the builder yields them, and an exception from one step stops
            // the rest.
            foreach (IDiagnosticsStep step in steps)
            {
                step.Perform();
            }
        }
    }
}
