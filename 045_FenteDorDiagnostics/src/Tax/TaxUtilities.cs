/*
 * Classifies a tax return's package and agency so diagnostic conditions can decide which checks
 * apply. Package tests parse the name with Package.Parse and compare the result against one known
 * package. Agency tests build on each other: IsFederalAgency is the root, GetAgencyType adds the
 * bank lookup, and SupportsElectronicFiling, IsFederalStateAgency and IsStandaloneStateAgency
 * combine these with MeF flags and state return-kind data. All methods are static and read only
 * the context or strings passed in.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using FenteDor.Taxes;
using Sollavo.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
    /// Provides helper methods to classify packages and agencies.
    public static class TaxUtilities
    {
        public static bool IsIndividualPackage(string packageName)
        {
            return Package.Parse(packageName, Package.NameLookupBy.Name) == Package.Individual;
        }

        public static bool IsIndividualPackage(TaxReturnDiagnosticContext context)
        {
            return IsIndividualPackage(context.BinderContext.PackageName);
        }

        [Obsolete("We no longer support Puerto Rico")]
        public static bool IsPuertoRicoIndividualPackage(string packageName)
        {
            return Package.Parse(packageName, Package.NameLookupBy.Name) == Package.PuertoRicoIndividual;
        }

        public static bool IsEstateTaxPackage(string packageName)
        {
            return Package.Parse(packageName, Package.NameLookupBy.Name) == Package.EstateTax;
        }

        public static bool IsFiduciaryTaxPackage(string packageName)
        {
            return Package.Parse(packageName, Package.NameLookupBy.Name) == Package.Fiduciary;
        }

        public static bool IsGiftTaxPackage(string packageName)
        {
            return Package.Parse(packageName, Package.NameLookupBy.Name) == Package.GiftTax;
        }

        public static bool IsFederalAgency(string agencyId, string packageName)
        {
            // A direct match on the global federal id wins first, compared without regard to case.
            if (string.Equals(agencyId, TaxDiagnosticGlobals.FederalAgencyId, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // With a blank package the fallback is the global id, so the second comparison repeats
            // the first and gives false; for a territory package, an agency id equal to that
            // package's short name returns true.
            string federalAgencyId = string.IsNullOrWhiteSpace(packageName) ? TaxDiagnosticGlobals.FederalAgencyId : GetFederalAgencyId(packageName);
            return string.Equals(agencyId, federalAgencyId, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsFederalAgency(string agencyId)
        {
            // Passing an empty package name limits the test to the global federal id.
            return IsFederalAgency(agencyId, "");
        }

        public static bool IsFederalAgency(TaxReturnDiagnosticContext context)
        {
            return IsFederalAgency(context.AgencyId, context.BinderContext.PackageName);
        }

        [Obsolete("We no longer support Legacy efiling.")]
        [ExcludeFromCodeCoverage]
        public static bool IsFederalStateAgency(TaxReturnDiagnosticContext context)
        {
            // When both MeF mode and MeF eligibility hold, the agency is not classified as
            // federal-state.
            if (context.BinderContext.IsMefEnabled && context.IsMefEligible)
            {
                return false;
            }
            if (IsFederalAgency(context))
            {
                return true;
            }
            if (IsIndividualPackage(context))
            {
                ReturnKindData kindData = StateCapabilities.GetReturnKindData(context.AgencyId, context.AgencyReturnKind);
                if (kindData == null)
                {
                    return false;
                }
                // For individual packages the state's return-kind data decides: any e-file target
                // other than None or Standalone means true, and missing data means false.
                return kindData.EFileAgencyTarget != EFileAgencyTarget.None
                    && kindData.EFileAgencyTarget != EFileAgencyTarget.Standalone;
            }
            // Reached only for non-individual, non-federal agencies, so this reduces to the CA/MA
            // test: a business return for TX gives true, one for ca gives false.
            return !IsStandaloneStateAgency(context);
        }

        [Obsolete("We no longer support Legacy efiling.")]
        [ExcludeFromCodeCoverage]
        public static bool IsStandaloneStateAgency(TaxReturnDiagnosticContext context)
        {
            if (context.BinderContext.IsMefEnabled && context.IsMefEligible)
            {
                return false;
            }
            if (IsFederalAgency(context))
            {
                return false;
            }
            if (IsIndividualPackage(context))
            {
                ReturnKindData kindData = StateCapabilities.GetReturnKindData(context.AgencyId, context.AgencyReturnKind);
                if (kindData == null)
                {
                    return false;
                }
                return kindData.EFileAgencyTarget == EFileAgencyTarget.Standalone;
            }
            // For business packages only the agency ids CA and MA, compared without case, count as
            // standalone.
            return IsBusinessState(context)
                && (string.Compare(context.AgencyId, "CA", true) == 0 || string.Compare(context.AgencyId, "MA", true) == 0);
        }

        public static bool IsBusinessState(TaxReturnDiagnosticContext context)
        {
            return !IsIndividualPackage(context) && !IsFederalAgency(context);
        }

        public static bool IsElectronicFilingApplicable(TaxReturnDiagnosticContext context)
        {
            return !IsBankAgency(context);
        }

        public static bool IsBankAgency(TaxReturnDiagnosticContext context)
        {
            // An agency counts as a bank when BankNamesMap returns a name for its id.
            return BankNamesMap.GetName(context.AgencyId) != null;
        }

        public static bool SupportsElectronicFiling(TaxReturnDiagnosticContext context)
        {
            AgencyType agencyType = GetAgencyType(context);
            // Banks are rejected first, before the MeF check can return true.
            if (agencyType == AgencyType.Bank)
            {
                return false;
            }
            if (context.BinderContext.IsMefEnabled && context.IsMefEligible)
            {
                return true;
            }
            // Individual returns: a federal agency supports e-filing, and a state does when its
            // return-kind data names any e-file target.
            if (IsIndividualPackage(context))
            {
                if (agencyType == AgencyType.Federal)
                {
                    return true;
                }
                if (agencyType == AgencyType.State)
                {
                    ReturnKindData kindData = StateCapabilities.GetReturnKindData(context.AgencyId, context.AgencyReturnKind);
                    if (kindData == null)
                    {
                        return false;
                    }
                    return kindData.EFileAgencyTarget != EFileAgencyTarget.None;
                }
                return false;
            }
            // Other packages support e-filing only when the name matches one of these five
            // packages, ignoring case under the current culture.
            string packageName = context.BinderContext.PackageName;
            return string.Compare(packageName, Package.Ccorp.Name, true, CultureInfo.CurrentCulture) == 0
                || string.Compare(packageName, Package.Scorp.Name, true, CultureInfo.CurrentCulture) == 0
                || string.Compare(packageName, Package.Partnership.Name, true, CultureInfo.CurrentCulture) == 0
                || string.Compare(packageName, Package.Fiduciary.Name, true, CultureInfo.CurrentCulture) == 0
                || string.Compare(packageName, Package.ExemptOrganization.Name, true, CultureInfo.CurrentCulture) == 0;
        }

        public static AgencyType GetAgencyType(TaxReturnDiagnosticContext context)
        {
            // The federal test runs before the bank test, so an id passing both is Federal; Other
            // is never returned.
            if (IsFederalAgency(context))
            {
                return AgencyType.Federal;
            }
            if (IsBankAgency(context))
            {
                return AgencyType.Bank;
            }
            return AgencyType.State;
        }

        public static bool IsNonResidentState(StateResidency stateResidency)
        {
            return stateResidency == StateResidency.NonResident;
        }

        public static string GetFederalAgencyId(string packageName)
        {
            Package package = Package.Parse(packageName, Package.NameLookupBy.Name);
            // Territory packages use their own short name as the federal agency id; every other
            // package uses the global id.
            if (package.Classification == PackageClassification.Territory)
            {
                return package.ShortName;
            }
            return TaxDiagnosticGlobals.FederalAgencyId;
        }
    }
}
