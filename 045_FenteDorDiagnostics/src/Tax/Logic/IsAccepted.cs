using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the tax return was accepted and dev mode is off.
    internal class IsAccepted : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // With dev mode on this is always false, so an accepted return is diagnosed as if it
            // were not accepted.
            return context.EFileStatus == EFileStatus.Accepted && !context.BinderContext.IsDevModeEnabled;
        }
    }
}
