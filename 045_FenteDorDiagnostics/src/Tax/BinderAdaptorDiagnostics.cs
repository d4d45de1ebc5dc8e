/*
 * Runs the diagnostic steps over one binder adaptor and returns the filled binder context. Each
 * call builds a fresh DiagnosticsEngine from a steps builder, wraps the adaptor in a
 * TaxBinderDiagnosticContext, runs the engine and returns that context. The one-argument overload
 * builds a TaxDiagnosticStepsBuilder from the Evaluate method of a condition tree that chooses
 * which returns are e-file candidates. Subclasses change only that tree, either narrowing the base
 * one or replacing it for extensions, amended returns and exempt-organization extensions.
 */
using System;
using FenteDor.Diagnostics.Core;
using FenteDor.Diagnostics.Tax.Logic;
using Serilog;

namespace FenteDor.Diagnostics.Tax
{
    public class BinderAdaptorDiagnostics
    {
        private static readonly ILogger _log = Log.ForContext<BinderAdaptorDiagnostics>();

        /// <summary>
        /// A return qualifies only if all parts hold: it supports e-filing and is not accepted,
        /// pending, errored or paper.
        /// </summary>
        protected virtual Condition<TaxReturnDiagnosticContext> GetEFileSelectionCriteria()
        {
            return new AndCondition<TaxReturnDiagnosticContext>(
                new SupportsElectronicFiling(),
                new NotCondition<TaxReturnDiagnosticContext>(new IsAccepted()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPending()),
                new NotCondition<TaxReturnDiagnosticContext>(new ErrorsDetected()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPaper())); 
        }

        public ITaxBinderDiagnosticContext Diagnose(ITaxBinderAdaptor binderAdaptor, IDiagnosticsStepsBuilder<TaxBinderDiagnosticContext> stepsBuilder)
        {
            // The null checks sit outside the try, so these exceptions are thrown without being
            // logged.
            if (binderAdaptor == null)
            {
                throw new ArgumentNullException("binderAdaptor");
            }
            if (stepsBuilder == null)
            {
                throw new ArgumentNullException("stepsBuilder");
            }

            try
            {
                // Each call builds its own engine and context, so nothing is shared between calls
                // on this object.
                var diagnosticsEngine = new DiagnosticsEngine<TaxBinderDiagnosticContext>(stepsBuilder);
                var binderContext = new TaxBinderDiagnosticContext(binderAdaptor);
                // The engine works on binderContext in place, and that same object is returned.
                diagnosticsEngine.Diagnose(binderContext);
                return binderContext;
            }
            //  TW-4467 - Log the exception but allow it to bubble up since caller should handle it.
            //  Do not swallow exceptions due to the potential for new exceptions being thrown and uncaught.
            //  Also, caller has a logger that would record this one too.
            catch (Exception e)
            {
                // Logs at Verbose level with the message, TIN and package. The bare throw then
                // rethrows the original exception with its stack trace.
                _log.Verbose(e, "Exception {Message} running Diagnostics for {TIN} in package {Package}",
                    e.Message, binderAdaptor.TIN, binderAdaptor.PackageName);
                throw;
            }
        }

        public ITaxBinderDiagnosticContext Diagnose(ITaxBinderAdaptor binderAdaptor)
        {
            if (binderAdaptor == null)
            {
                throw new ArgumentNullException("binderAdaptor");
            }

            // The delegate is taken from a virtual call, so a subclass's criteria are the ones the
            // steps builder receives.
            IDiagnosticsStepsBuilder<TaxBinderDiagnosticContext> stepsBuilder 
                = new TaxDiagnosticStepsBuilder(GetEFileSelectionCriteria().Evaluate);

            return Diagnose(binderAdaptor, stepsBuilder);
        }
    }

    public class BinderAdaptorDiagnosticsIRS : BinderAdaptorDiagnostics
    {
        /// <summary>
        /// Adds a federal/state agency requirement on top of all base conditions.
        /// </summary>
        protected override Condition<TaxReturnDiagnosticContext> GetEFileSelectionCriteria()
        {
            return new AndCondition<TaxReturnDiagnosticContext>(
                base.GetEFileSelectionCriteria(),
                new IsFederalStateAgency()); 
        }
    }

    public class BinderAdaptorDiagnosticsStandalone : BinderAdaptorDiagnostics
    {
        /// <summary>
        /// Adds a standalone state agency requirement on top of all base conditions.
        /// </summary>
        protected override Condition<TaxReturnDiagnosticContext> GetEFileSelectionCriteria()
        {
            return new AndCondition<TaxReturnDiagnosticContext>(
                base.GetEFileSelectionCriteria(),
                new IsStandaloneStateAgency()); 
        }
    }

    public class BinderAdaptorDiagnosticsExtensions : BinderAdaptorDiagnostics
    {
        /// <summary>
        /// Replaces the base tree instead of extending it. Only extension returns pass, and
        /// extensions already accepted or pending are excluded as well.
        /// </summary>
        protected override Condition<TaxReturnDiagnosticContext> GetEFileSelectionCriteria()
        {
            return new AndCondition<TaxReturnDiagnosticContext>(
                new IsExtension(),
                new SupportsElectronicFiling(),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPaper()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsExtensionAccepted()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsExtensionPending()),
                new NotCondition<TaxReturnDiagnosticContext>(new ErrorsDetected()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsAccepted()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPending()));
        }
    }

    public class BinderAdaptorDiagnosticsAmended : BinderAdaptorDiagnostics
    {
        /// <summary>
        /// Unlike the base tree, a federal return passes even when accepted, through the Or. A
        /// non-federal accepted return is still excluded.
        /// </summary>
        protected override Condition<TaxReturnDiagnosticContext> GetEFileSelectionCriteria()
        {
            //  TW-5322 Only criterion change is allow amends when the federal is accepted (non-efiled)
            return new AndCondition<TaxReturnDiagnosticContext>(
                new OrCondition<TaxReturnDiagnosticContext>(new IsFederalAgency(), new NotCondition<TaxReturnDiagnosticContext>(new IsAccepted())),
                new SupportsElectronicFiling(),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPending()),
                new NotCondition<TaxReturnDiagnosticContext>(new ErrorsDetected()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPaper()));
        }
    }

    public class BinderAdaptorDiagnosticsExemptOrgAutomaticExtensions : BinderAdaptorDiagnostics
    {
        protected override Condition<TaxReturnDiagnosticContext> GetEFileSelectionCriteria()
        {
            // This tree requires that the 990 three-month extension is not accepted, while the
            // additional-extension tree below requires it, so no return meets both.
            return new AndCondition<TaxReturnDiagnosticContext>(
                new IsExtension(),
                new SupportsElectronicFiling(),
                new NotCondition<TaxReturnDiagnosticContext>(new IsExtensionAccepted()),
                new NotCondition<TaxReturnDiagnosticContext>(new Is990ThreeMonthExtensionAccepted()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPaper()),
                new NotCondition<TaxReturnDiagnosticContext>(new ErrorsDetected()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsAccepted()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPending()));
        }
    }

    public class BinderAdaptorDiagnosticsExemptOrgAdditionalExtensions : BinderAdaptorDiagnostics
    {
        protected override Condition<TaxReturnDiagnosticContext> GetEFileSelectionCriteria()
        {
            // The accepted 990 three-month extension is required here rather than excluded.
            return new AndCondition<TaxReturnDiagnosticContext>(
                new IsExtension(),
                new SupportsElectronicFiling(),
                new Is990ThreeMonthExtensionAccepted(),
                new NotCondition<TaxReturnDiagnosticContext>(new IsExtensionAccepted()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPaper()),
                new NotCondition<TaxReturnDiagnosticContext>(new ErrorsDetected()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsAccepted()),
                new NotCondition<TaxReturnDiagnosticContext>(new IsPending()));
        }
    }
}
