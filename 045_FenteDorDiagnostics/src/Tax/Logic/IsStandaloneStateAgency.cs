using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the agency is a standalone state agency.
    internal class IsStandaloneStateAgency : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // False for MeF-eligible returns under MeF. For business packages only CA and MA
            // qualify.
            return TaxUtilities.IsStandaloneStateAgency(context);
        }
    }
}
