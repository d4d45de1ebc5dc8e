/*
 * Builds the ordered list of diagnostic steps for a binder. Binder-wide checks come first, then a
 * group checking each return's e-file status, then a group running the per-return checks followed
 * by the binder-wide e-file and SSN steps, and last a pay-per-return check. Both groups take
 * IsRegistrationValid as their condition, which depends on the binder's Status. Steps are created
 * once, from the returns the binder holds when BuildDiagnosticSteps is called, so a return added
 * later gets no steps of its own.
 */
using System;
using System.Collections.Generic;

using FenteDor.Diagnostics.Core;
using FenteDor.Diagnostics.Tax.Logic;

namespace FenteDor.Diagnostics.Tax
{
    public class TaxDiagnosticStepsBuilder : IDiagnosticsStepsBuilder<TaxBinderDiagnosticContext> 
    {
        private readonly Predicate<TaxReturnDiagnosticContext> _eFileSelectionCriteria;

        /// <summary>
        /// A null predicate throws here instead of when steps are built; the predicate goes to each
        /// return's AssignEFileType step.
        /// </summary>
        internal TaxDiagnosticStepsBuilder(Predicate<TaxReturnDiagnosticContext> eFileSelectionCriteria)
        {
            if (eFileSelectionCriteria == null) {
                throw new ArgumentNullException("eFileSelectionCriteria");
            }

            _eFileSelectionCriteria = eFileSelectionCriteria;
        }

        private static bool IsInIndividualPackages(TaxBinderDiagnosticContext binderContext)
        {
            // Judged by package name alone: true for individual, Puerto Rico individual, estate
            // tax or gift tax packages.
            return TaxUtilities.IsIndividualPackage(binderContext.PackageName) ||
                TaxUtilities.IsPuertoRicoIndividualPackage(binderContext.PackageName) ||
                TaxUtilities.IsEstateTaxPackage(binderContext.PackageName) ||
                TaxUtilities.IsGiftTaxPackage(binderContext.PackageName);
        }

        private static bool IsRegistrationValid(TaxBinderDiagnosticContext binderContext)
        {
            // Any status other than Unregistered counts as valid.
            return binderContext.Status != BinderStatus.Unregistered;
        }

        private static IDiagnosticsStep GetElectronicFilingStatusSteps(TaxBinderDiagnosticContext binderContext)
        {
            DiagnosticStepsGroup<TaxBinderDiagnosticContext> eFileStatusSteps =
                new DiagnosticStepsGroup<TaxBinderDiagnosticContext>(binderContext, IsRegistrationValid);
            
            foreach (TaxReturnDiagnosticContext returnContext in binderContext) {
                // Each return gets its own status check, conditioned on SupportsElectronicFiling
                // for that return.
                eFileStatusSteps.Add(new CheckElectronicFilingStatus(returnContext, new SupportsElectronicFiling().Evaluate));
            }

            return eFileStatusSteps;
        }

        IDiagnosticsStep GetInternalDiagnosticSteps(TaxBinderDiagnosticContext binderContext) {

            DiagnosticStepsGroup<TaxBinderDiagnosticContext> diagnosticSteps =
                new DiagnosticStepsGroup<TaxBinderDiagnosticContext>(binderContext, IsRegistrationValid);

            foreach ( TaxReturnDiagnosticContext returnContext in binderContext ) {
                // Returns whose agency return kind is not enabled get none of the per-return steps
                // below.
                if ( returnContext.IsAgencyReturnKindEnabled ) {

                    // find the exclusions and entries to restrict
                    IDiagnosticMessageStringRepositoryBuilder msgBuilder = new DiagnosticMessageStringRepositoryBuilder();
                    // One repository builder per return is shared by CheckExclusions and
                    // CheckWarnings.
                    diagnosticSteps.Add( new CheckExclusions( returnContext, msgBuilder ) );

                    // restricted entries are not eFile eligible
                    Predicate<TaxReturnDiagnosticContext> enforceRestrictedEntriesCondition = 
                        new AndCondition<TaxReturnDiagnosticContext>(new Condition<TaxReturnDiagnosticContext>[] {
                                new SupportsElectronicFiling(),
                                new NotCondition<TaxReturnDiagnosticContext>(new IsPaper())
                            }).Evaluate;
                    // Example: for a paper return, or one that doesn't support electronic filing,
                    // this condition evaluates false.
                    diagnosticSteps.Add(new CheckRestrictedEntries(returnContext, enforceRestrictedEntriesCondition));

                    // we do this before we assign the eFileStatus because eFile cannot be enabled if there are estimated entries
                    diagnosticSteps.Add( new CheckWarnings( returnContext, msgBuilder ) );
                    // Overridden entries can impact eFile eligibility
                    diagnosticSteps.Add( new CheckOverriddenEntries( returnContext ) );
                    // Added only when the binder shows estimated entries as errors, the same flag
                    // that each return's EstimatedEntryErrorsDetected depends on.
                    if (binderContext.DisplayEstimatedEntriesAsErrors) {
                        diagnosticSteps.Add( new CheckActiveFormEstimatedEntries( returnContext ) );
                    }

                    // estimated entries will prevent eFile from being enabled
                    diagnosticSteps.Add(new CheckEstimatedEntries(returnContext));

                    // decide if this return is eligible for eFile
                    diagnosticSteps.Add(new AssignEFileType(returnContext, _eFileSelectionCriteria));

                    // Placed after AssignEFileType in the group's order.
                    diagnosticSteps.Add(new CustomTaxRules(returnContext));

                    // check for binary attachments
                    diagnosticSteps.Add(new CheckCanIncludeBinaryAttachments(returnContext));
                }
            }

            // Aggregate the efile status of the binder from the all return contexts
            diagnosticSteps.Add(new FinalizeEfileTypes(binderContext));
            // Comes after FinalizeEfileTypes and after every return's steps in the list.
            diagnosticSteps.Add( new AssignBinderEFileStatus( binderContext ) );
            // Conditioned on IsInIndividualPackages.
            diagnosticSteps.Add(new SSNDiagnostics.SSNDiagnosticsStep(binderContext, IsInIndividualPackages));

            return diagnosticSteps;
        }

        #region IDiagnosticsStepsBuilder<TaxBinderDiagnosticContext> Members

        public IEnumerable<IDiagnosticsStep> BuildDiagnosticSteps(TaxBinderDiagnosticContext context)
        {
            // The list order sets the order of the top-level steps, with the two return-level
            // groups between the EFIN check and the pay-per-return check.
            return new List<IDiagnosticsStep>
                {
                   new CheckEfileEnablement(context),
                   new CheckElectronicFilingIdentifer(context),
                    GetElectronicFilingStatusSteps(context),
                    GetInternalDiagnosticSteps(context),
                    new CheckPayPerReturnOption(context)
                };
        }

        #endregion
    }
}
