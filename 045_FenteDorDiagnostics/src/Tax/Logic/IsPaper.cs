using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the tax return is filed on paper.
    internal class IsPaper : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // Reads the return-level flag on the context, not the binder's IsFederalPaper.
            return context.IsPaper;
        }
    }
}
