using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the agency is filed together with the federal return.
    internal class IsFederalStateAgency : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // False for MeF-eligible returns under MeF. Otherwise it depends on the package and
            // the state return kind.
            return TaxUtilities.IsFederalStateAgency(context);
        }
    }
}
