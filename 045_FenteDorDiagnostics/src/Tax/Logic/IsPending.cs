using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the tax return is pending and dev mode is off.
    internal class IsPending : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // Only Pending counts, and ExtensionPending does not. Dev mode forces false whatever
            // the status.
            return context.EFileStatus == EFileStatus.Pending && !context.BinderContext.IsDevModeEnabled;
        }
    }
}
