using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the tax return can be filed electronically.
    internal class SupportsElectronicFiling : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // Banks never qualify. MeF-eligible returns under MeF always qualify, before any
            // package rules apply.
            return TaxUtilities.SupportsElectronicFiling(context);
        }
    }
}
