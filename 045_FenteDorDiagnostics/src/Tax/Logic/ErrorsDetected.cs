using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if errors were detected for the tax return.
    internal class ErrorsDetected : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // Reads a flag already set on the context. This condition does not detect errors
            // itself.
            return context.ErrorsDetected;
        }
    }
}
