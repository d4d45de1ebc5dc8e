using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the tax return is an extension.
    internal class IsExtension : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // True for any extension, whatever its e-file status. Status is tested by separate
            // conditions.
            return context.IsExtension;
        }
    }
}
