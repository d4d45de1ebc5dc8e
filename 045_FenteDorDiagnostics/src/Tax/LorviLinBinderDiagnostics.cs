/*
 * Runs one kind of binder diagnostics per call: each method rejects a null adaptor, builds a new
 * diagnostics object of the matching kind and returns the context it produces. No state is kept
 * between calls, so every call starts from a fresh diagnostics instance.
 */
using System;

namespace FenteDor.Diagnostics.Tax
{
    /// Performs diagnostics on a binder through its adaptor.
    public sealed class LorviLinBinderDiagnostics : IBinderDiagnostics
    {
        public ITaxBinderDiagnosticContext Diagnose(ITaxBinderAdaptor binderAdaptor)
        {
            if (binderAdaptor == null)
            {
                throw new ArgumentNullException("binderAdaptor");
            }
            BinderAdaptorDiagnostics diagnostics = new BinderAdaptorDiagnostics();
            return diagnostics.Diagnose(binderAdaptor);
        }

        public ITaxBinderDiagnosticContext DiagnoseIRS(ITaxBinderAdaptor binderAdaptor)
        {
            if (binderAdaptor == null)
            {
                throw new ArgumentNullException("binderAdaptor");
            }
            BinderAdaptorDiagnosticsIRS diagnostics = new BinderAdaptorDiagnosticsIRS();
            return diagnostics.Diagnose(binderAdaptor);
        }

        public ITaxBinderDiagnosticContext DiagnoseStandalone(ITaxBinderAdaptor binderAdaptor)
        {
            if (binderAdaptor == null)
            {
                throw new ArgumentNullException("binderAdaptor");
            }
            BinderAdaptorDiagnosticsStandalone diagnostics = new BinderAdaptorDiagnosticsStandalone();
            return diagnostics.Diagnose(binderAdaptor);
        }

        public ITaxBinderDiagnosticContext DiagnoseExtension(ITaxBinderAdaptor binderAdaptor)
        {
            if (binderAdaptor == null)
            {
                throw new ArgumentNullException("binderAdaptor");
            }
            BinderAdaptorDiagnostics diagnostics = new BinderAdaptorDiagnosticsExtensions();
            // Only an exact, case-sensitive match on the package name takes the
            // exempt-organization path; other packages keep the general extension diagnostics.
            if (binderAdaptor.PackageName.Equals("ExemptOrganization"))
            {
                ITaxReturnAdaptorExtended federalReturn = binderAdaptor.FederalReturn as ITaxReturnAdaptorExtended;
                // Without an extended federal return adaptor the extension type can't be read, so
                // the general extension diagnostics run.
                if (federalReturn == null)
                {
                    return diagnostics.Diagnose(binderAdaptor);
                }
                // Any type other than the additional three-month one, including None, selects
                // automatic-extension diagnostics.
                if (federalReturn.ExtensionType != ExtensionType.ExemptOrgAdditional3Month)
                {
                    diagnostics = new BinderAdaptorDiagnosticsExemptOrgAutomaticExtensions();
                }
                else
                {
                    diagnostics = new BinderAdaptorDiagnosticsExemptOrgAdditionalExtensions();
                }
            }
            return diagnostics.Diagnose(binderAdaptor);
        }
    }
}
