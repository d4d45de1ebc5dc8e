using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the extension was accepted and dev mode is off.
    internal class IsExtensionAccepted : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // Only ExtensionAccepted counts, and a plain Accepted does not. Dev mode forces false.
            return context.EFileStatus == EFileStatus.ExtensionAccepted && !context.BinderContext.IsDevModeEnabled;
        }
    }
}
