using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the extension is pending and dev mode is off.
    internal class IsExtensionPending : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // Only ExtensionPending counts, and a plain Pending does not. Dev mode forces false
            // whatever the status.
            return context.EFileStatus == EFileStatus.ExtensionPending && !context.BinderContext.IsDevModeEnabled;
        }
    }
}
