/*
 * Condition that is true when the context's agency id is the global federal id, or the federal id
 * derived from the binder's package.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the agency is federal.
    internal class IsFederalAgency : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            return TaxUtilities.IsFederalAgency(context);
        }
    }
}
