/*
 * Condition that is true when the binder's package name parses to the individual package; a null
 * context throws before any lookup.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the binder holds an individual package.
    internal class IsIndividualPackage : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            return TaxUtilities.IsIndividualPackage(context.BinderContext.PackageName);
        }
    }
}
