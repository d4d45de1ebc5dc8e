using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.Logic
{
    /// Evaluates to true if the 990 three month extension was accepted and dev mode is off.
    internal class Is990ThreeMonthExtensionAccepted : Condition<TaxReturnDiagnosticContext>
    {
        public override bool Evaluate(TaxReturnDiagnosticContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // The status comes from the binder's federal return, not this context's own return, so
            // state contexts see the federal extension.
            ITaxReturnAdaptorExtended federalReturn = context.BinderContext.BinderMediator.FederalReturn as ITaxReturnAdaptorExtended;
            // A federal return without the extended adaptor is reported as an
            // ArgumentNullException on context.
            if (federalReturn == null)
            {
                throw new ArgumentNullException("context");
            }
            return federalReturn.Is990ThreeMonthExtensionAccepted && !context.BinderContext.IsDevModeEnabled;
        }
    }
}
