using System;
using System.Globalization;

using FenteDor.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// Static helpers that classify packages and agencies, with case-insensitive comparisons
	/// throughout.
	/// </summary>
	public sealed class TaxUtilities
	{
		// if private constructor is not defined, people will still be able 
		// to use the default one and instantiate this class (this is only used in closed class case)
		private TaxUtilities()
		{
		}

		// These methods are used for diagnostics and data processing.

		public static bool IsIndividualPackage(string packageName)
		{
			// A null package name compares unequal, so it yields false.
			return 0 == String.Compare("Individual", packageName, true, CultureInfo.InvariantCulture);
		}

		public static bool IsPuertoRicoIndividualPackage(string packageName)
		{
			return 0 == String.Compare("PuertoRicoInd", packageName, true, CultureInfo.InvariantCulture);
		}

		public static bool IsFederalAgency(string agencyId)
		{
			// Only "US", in any case, is the federal agency.
			return 0 == String.Compare(agencyId, "US", true, CultureInfo.InvariantCulture); 
		}

		public static bool IsFederalStateAgency(string packageName, string agencyId)
		{
			// Purpose: To determine if given agencyId is of accepted Federal State Type:

			//   (1) If you have an Individual Package and you have a Federal State
			//	 (2) If you have a non-Individual State and have a non-standalone package
			// 
			// In the case of either a *Federal State* or *Non-Standalone State Filing*, we want this agency
			//  to be added to the "Fed/State" combined output data...so return TRUE.
			if (IsFederalAgency(agencyId))
			{
				// The federal agency always belongs to the combined federal and state output.
				return true;
			}
			else if (IsIndividualPackage(packageName))
			{
				// Because Diag Lib has it's own class to expose states from state.xml, we use a separate call to that class
				StateProperties stProperties = StateCapabilitiesFactory.GetStateProperties(agencyId);
				// A state missing from the state table is not treated as federal-state.
				if (stProperties == null)
				{
					return false;
				}
				// For individual returns, a state counts only if it e-files and is not
				// stand-alone.
				return ((EFileAgencyTarget.None != stProperties.EFileAgencyTarget)
					&& (EFileAgencyTarget.StandAloneState != stProperties.EFileAgencyTarget));
			}

			// For non-Individual
			return (!IsStandaloneStateAgency(packageName, agencyId));
		}

		/// <summary>
		/// Returns true for an agency that files as a stand-alone state, never for federal.
		/// </summary>
		public static bool IsStandaloneStateAgency(string packageName, string agencyId)
		{
			// Purpose: To determine if given agencyId is of accepted Standalone State Type
			// If we're from the US Agency; 
			if (IsFederalAgency(agencyId))
			{
				return false;
			}
			if (IsIndividualPackage(packageName))
			{
				// Because Diag Lib has it's own class to expose states from state.xml, we use a separate call to that class
				StateProperties stProperties = StateCapabilitiesFactory.GetStateProperties(agencyId);
				if (stProperties == null)
				{
					return false;
				}
				return (EFileAgencyTarget.StandAloneState == stProperties.EFileAgencyTarget);
			}

			// Uses some knowledge of current standard packages, so that's not so great.
			return (IsBusinessState(packageName, agencyId) && (0 == String.Compare(agencyId, "CA", true) || 0 == String.Compare(agencyId, "MA", true)));
		}

		public static bool IsBusinessState(string packageName, string agencyId)
		{
			// Any non-federal agency under a non-individual package counts as a business state.
			return (!IsIndividualPackage(packageName) && !IsFederalAgency(agencyId));
		}

		public static bool IsCashWiseAgency(string agencyId)
		{
			return 0 == String.Compare(agencyId, "SV", true, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Bank and "SV" agencies never e-file; every other agency may.
		/// </summary>
		public static bool IsElectronicFilingApplicatble(string agencyId)
		{
			return !IsBankAgency(agencyId) && !IsCashWiseAgency(agencyId);
		}

		/// <summary>
		/// M1 and M2 always match; MI matches only under the business packages listed in
		/// MISBTPackages.
		/// </summary>
		public static bool IsMISBTEFile(string packageName, string agencyId)
		{
			// If we're from Michigan Type2 or Michigan Type1
			if (0 == String.Compare(agencyId, "M1", true, CultureInfo.InvariantCulture) 
				|| 0 == String.Compare(agencyId, "M2", true, CultureInfo.InvariantCulture))
			{
				return true;
			}
			else if (0 == String.Compare(agencyId, "MI", true, CultureInfo.InvariantCulture))
			{
				// We're from a Michigan BTE
				foreach (string package in MISBTPackages)
				{
					if (0 == String.Compare(package, packageName, true, CultureInfo.InvariantCulture))
					{
						return true;
					}
				}
			}
			return false;
		}

		public static bool IsBankAgency(string agencyId)
		{
			// An agency is a bank when the bank-name map knows its id.
			return (null != BankNamesMap.GetName(agencyId));
		}

		public static bool SupportsElectronicFiling(string packageName, string agencyId)
		{
			// The agency type is only used for the individual package.
			AgencyType agencyType = GetAgencyType(agencyId);

			// Is there a "state is Supported" rule?
			if (IsIndividualPackage(packageName))
			{
				if (agencyType == AgencyType.Federal)
				{
					return true;
				}
				else if (agencyType == AgencyType.State)
				{
					StateProperties sp = StateCapabilitiesFactory.GetStateProperties(agencyId);
					// A state e-files only if the table lists it with a target other than None.
					return (sp != null && !(sp.EFileAgencyTarget == EFileAgencyTarget.None));  
				}
				return false;
			}
			if (IsPuertoRicoIndividualPackage(packageName))
			{
				return true;
			}
			// Other packages e-file only if they are one of the five business packages named here,
			// compared in the current culture.
			return !(0 != string.Compare(packageName, "CCorp", true, CultureInfo.CurrentCulture) &&
				0 != string.Compare(packageName, "SCorp", true, CultureInfo.CurrentCulture) &&
				0 != string.Compare(packageName, "Partnership", true, CultureInfo.CurrentCulture) &&
				0 != string.Compare(packageName, "Fiduciary", true, CultureInfo.CurrentCulture) &&
				0 != string.Compare(packageName, "ExemptOrgR", true, CultureInfo.CurrentCulture));
		}

		/// <summary>
		/// The order matters: federal, then "SV", then bank. Everything else, including unknown
		/// ids, is treated as a state.
		/// </summary>
		public static AgencyType GetAgencyType(string agencyId)
		{
			if (IsFederalAgency(agencyId))
			{
				return AgencyType.Federal;
			}
			else if (IsCashWiseAgency(agencyId))
			{
				//50000Cashwise-this assures that "SV" agencies are neither bank, nor state.
				return AgencyType.SVCard;
			}
			else if (IsBankAgency(agencyId))
			{
				return AgencyType.Bank;
			}
			return AgencyType.State;
		}
		
		public static bool IsPartYearState(StateResidency stateResidency)
		{
			return (stateResidency == StateResidency.PartYearState);
		}

		public static bool IsNonResidentState(StateResidency stateResidency)
		{
			return (stateResidency == StateResidency.NonResidentState);
		}

		/// <summary>
		/// Lower-case names are enough, because comparisons ignore case.
		/// </summary>
		private static string[] MISBTPackages = new string[] {"ccorp", "scorp", "partnership", "fiduciary", "exemptorgr"};
	}
}
