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
            // A binder without a federal return, or one without the extended adaptor,
            // evaluates to false.
            if (federalReturn == null)
            {
                return false;
            }
            return federalReturn.Is990ThreeMonthExtensionAccepted && !context.BinderContext.IsDevModeEnabled;
        }
    }
}
