/*
 * Abstract base for steps that act on the whole binder. It exposes the base class's _context as a
 * typed BinderContext and passes an optional predicate through to the base constructor.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    internal abstract class BinderDiagnosticStep : DiagnosticsStep<TaxBinderDiagnosticContext>
    {
        protected internal TaxBinderDiagnosticContext BinderContext
        {
            get { return _context; }
        }
        
        internal BinderDiagnosticStep(TaxBinderDiagnosticContext binderContext)
            : base(binderContext)
        {
        }       

        internal BinderDiagnosticStep(TaxBinderDiagnosticContext binderContext, Predicate<TaxBinderDiagnosticContext> predicate)
            : base(binderContext, predicate)
        {
        }
    }
}
