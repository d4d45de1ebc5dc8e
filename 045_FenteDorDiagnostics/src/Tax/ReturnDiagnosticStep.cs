/*
 * Base class for diagnostic steps that run against a single return context, with shortcuts up the
 * chain from the return to its owning binder context and then to that binder's adaptor.
 */
using System;

using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    internal abstract class ReturnDiagnosticStep : DiagnosticsStep<TaxReturnDiagnosticContext>
    {
        protected internal TaxReturnDiagnosticContext ReturnContext {
            get { return _context; }
        }

        protected internal TaxBinderDiagnosticContext BinderContext {
            // Reads the return's weakly held binder, so this and BinderMediator need the binder
            // context to still be reachable.
            get { return ReturnContext.BinderContext; }
        }

        protected internal ITaxBinderAdaptor BinderMediator {
            get { return BinderContext.BinderMediator; }
        }

        protected internal ReturnDiagnosticStep(TaxReturnDiagnosticContext returnContext) : base(returnContext)
        {
        }

        protected internal ReturnDiagnosticStep(TaxReturnDiagnosticContext returnContext, Predicate<TaxReturnDiagnosticContext> predicate) : base(returnContext, predicate)
        {
        }
    }
}
