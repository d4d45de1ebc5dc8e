/*
 * Decides, for one return, which electronic-filing channel it uses (EFileAgencyTarget) and which
 * pattern form name it carries. InternalPerform classifies the agency. Other agencies always go to
 * ThirdParty with a fixed form name. Individual packages are handed to HandleIndividualAgency,
 * which uses MeF when the binder enables it and the return is eligible, and otherwise reads state
 * capability data. Remaining packages use Famp, except WI and MA fiduciary packages, which use
 * StateMef. Returns of any other agency type are left unchanged.
 */
using System;
using System.Globalization;
using Sollavo.Taxes.ElectronicFiling;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    internal class AssignEFileType : ReturnDiagnosticStep
    {
        protected internal AssignEFileType(TaxReturnDiagnosticContext returnContext, Predicate<TaxReturnDiagnosticContext> predicate) : base(returnContext, predicate)
        {
        }

        /// <summary>
        /// Sets the pattern form name and e-file target for a federal, state or other agency in an
        /// individual package.
        /// </summary>
        private void HandleIndividualAgency()
        {
            // The MeF path needs both the binder-level switch and per-return eligibility. If
            // either is false, the state capability lookup below is used instead.
            if (ReturnContext.BinderContext.IsMefEnabled  &&  ReturnContext.IsMefEligible)
            {
                // Federal formats the default pattern with an empty string, so the name carries no
                // agency id.
                if (TaxUtilities.IsFederalAgency(ReturnContext.AgencyId, BinderContext.PackageName))
                {
                    ReturnContext.PatternFormName = string.Format(TaxDiagnosticGlobals.DefaultPatternFormNameFormat, string.Empty);
                }
                else if (ReturnContext.AgencyId == "MN"  &&  ReturnContext.AgencyReturnKind == "PR")
                {
                    // MN with kind PR gets a fixed name instead of the formatted default, but its
                    // target is still decided by the shared expression below.
                    ReturnContext.PatternFormName = "0MNEFPR";
                }
                else
                {                   
                    ReturnContext.PatternFormName = string.Format(TaxDiagnosticGlobals.DefaultPatternFormNameFormat, ReturnContext.AgencyId);
                }

                // The federal check is repeated here, so every non-federal MeF return, including
                // MN PR, becomes StateMef.
                ReturnContext.EFileAgencyTarget = TaxUtilities.IsFederalAgency(ReturnContext.AgencyId, BinderContext.PackageName)
                    ? EFileAgencyTarget.FampMef
                    : EFileAgencyTarget.StateMef;
            }
            else
            {
                // An unknown agency makes DiagnosticException end this step, leaving the target
                // and form name unset.
                StateProperties state = StateCapabilities.GetStateProperties(ReturnContext.AgencyId);

                if (state == null)
                {
                    throw new DiagnosticException(string.Format(CultureInfo.CurrentCulture, "Unable to find StateProperties for Agency {0}.", ReturnContext.AgencyId));
                }

                ReturnKindData returnKind = state.GetReturnKind(ReturnContext.AgencyReturnKind);
                // The pattern form name comes from the state's return-kind data rather than the
                // default format.
                ReturnContext.PatternFormName = returnKind.PatternFormName;

                // A Web target from the state data is not used directly. It is remapped by
                // state-only support and residency.
                if (returnKind.EFileAgencyTarget == EFileAgencyTarget.Web)
                {
                    if (returnKind.SupportsStateOnlyFiling)
                    {
                        //  Check to see if there is literally more then on return (includes fed && state)
                        //  if so send them back to FAMP
                        if (TaxUtilities.IsNonResidentState(ReturnContext.Residency) && !returnKind.SupportsStateOnlyNonRes)
                        {
                            ReturnContext.EFileAgencyTarget = !ReturnContext.BinderContext.ContainsFederalState
                                ? EFileAgencyTarget.Web
                                : EFileAgencyTarget.None;
                        }
                        else
                        {
                            // Resident returns, and nonresident returns whose kind supports
                            // nonresident state-only filing, both get StateOnly.
                            ReturnContext.EFileAgencyTarget = EFileAgencyTarget.StateOnly;
                        }
                    }
                    else
                    {
                        ReturnContext.EFileAgencyTarget = !ReturnContext.BinderContext.ContainsFederalState
                            ? EFileAgencyTarget.Web
                            : EFileAgencyTarget.None;
                    }
                }
                else
                {
                    // Targets other than Web are copied from the state data unchanged.
                    ReturnContext.EFileAgencyTarget = returnKind.EFileAgencyTarget;
                }
            }
        }

        protected internal override void InternalPerform()
        {
            AgencyType agencyType = TaxUtilities.GetAgencyType(this.ReturnContext);

            if (agencyType == AgencyType.Federal || agencyType == AgencyType.Other || agencyType == AgencyType.State)
            {
                // This test comes before the package check, so Other agencies get ThirdParty and
                // "0EFILE" even in individual packages.
                if (agencyType == AgencyType.Other)
                {
                    ReturnContext.EFileAgencyTarget = EFileAgencyTarget.ThirdParty;
                    ReturnContext.PatternFormName = "0EFILE";
                    return;
                }
                else if (TaxUtilities.IsIndividualPackage(BinderContext.PackageName))
                {
                    // The early return keeps the default form name at the end of this method from
                    // overwriting the name HandleIndividualAgency set.
                    HandleIndividualAgency();
                    return;
                }
                else if (ReturnContext.AgencyId == "WI" || ReturnContext.AgencyId == "MA")
                {
                    if (TaxUtilities.IsFiduciaryTaxPackage(BinderContext.PackageName))
                    {
                        ReturnContext.EFileAgencyTarget = EFileAgencyTarget.StateMef;
                    }
                    else
                    {
                        ReturnContext.EFileAgencyTarget = EFileAgencyTarget.Famp;
                    }
                }
                else
                {
                    ReturnContext.EFileAgencyTarget = EFileAgencyTarget.Famp;
                }
                // Non-individual Federal and State returns share the default format, filled with
                // the agency id.
                ReturnContext.PatternFormName = string.Format(TaxDiagnosticGlobals.DefaultPatternFormNameFormat, ReturnContext.AgencyId);
            }
        }
    }
}
