/*
 * Holds the California screen answers as yes/no flags and text fields. Every string starts empty
 * and every bool starts false, so an unanswered question reads as empty or false, never null. Many
 * fields come in taxpayer (Tp) and spouse (Sp) pairs. Landlords and rented residences come in A
 * and B blocks, so at most two of each can be recorded. Dates are kept as strings and are not
 * parsed or checked here.
 */
namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The California interview answers, as the CA screen sets and reads them.
    /// </summary>
    public class CALogic : XMLBean
    {
        /// <summary>
        /// The Sp and Tp versions of a question are separate flags, one for each filer.
        /// </summary>
        public bool DidSpClaimHomeownersPropertyTaxExempt { get; set; }
        public bool DidTpClaimHomeownersPropertyTaxExempt { get; set; }
        public bool DidYouAndSpouseMaintainSeparateResidences { get; set; }
        public bool DidYouLiveInHomeAsADependent { get; set; }
        public bool DidYouPayRent { get; set; }
        public bool EfileThisReturn { get; set; }
        public bool FullCreditToSpouse { get; set; }
        /// <summary>
        /// Each landlord block holds a name, a street address, a city-state-zip line and a
        /// telephone number, all as plain text.
        /// </summary>
        public string LandlordACityStateZip { get; set; } = string.Empty;
        public string LandlordAName { get; set; } = string.Empty;
        public string LandlordAStreetAddress { get; set; } = string.Empty;
        public string LandlordATelephone { get; set; } = string.Empty;
        public string LandlordBCityStateZip { get; set; } = string.Empty;
        public string LandlordBName { get; set; } = string.Empty;
        public string LandlordBStreetAddress { get; set; } = string.Empty;
        public string LandlordBTelephone { get; set; } = string.Empty;
        public bool NameOrAddressChangedSinceLastYear { get; set; }
        public string PrivateMailbox { get; set; } = string.Empty;
        public string ResidenceACityStateZip { get; set; } = string.Empty;
        /// <summary>
        /// The from and to dates are free text, and nothing here checks that from comes before to.
        /// </summary>
        public string ResidenceADateRentedFrom { get; set; } = string.Empty;
        public string ResidenceADateRentedTo { get; set; } = string.Empty;
        public string ResidenceAStreetAddress { get; set; } = string.Empty;
        public string ResidenceBCityStateZip { get; set; } = string.Empty;
        public string ResidenceBDateRentedFrom { get; set; } = string.Empty;
        public string ResidenceBDateRentedTo { get; set; } = string.Empty;
        public string ResidenceBStreetAddress { get; set; } = string.Empty;
        /// <summary>
        /// The spouse has military type, area and date fields but no duty flag. Only the taxpayer
        /// has TpActiveMilitaryDuty.
        /// </summary>
        public string SpActiveMilitaryType { get; set; } = string.Empty;
        public string SpCombatAreaServed { get; set; } = string.Empty;
        public string SpDateEnteredZone { get; set; } = string.Empty;
        public string SpDateReturned { get; set; } = string.Empty;
        public string SpouseLastNameIfDifferent { get; set; } = string.Empty;
        public string TaxpayerLastNameIfDifferent { get; set; } = string.Empty;
        /// <summary>
        /// The only military yes/no flag, and it starts false.
        /// </summary>
        public bool TpActiveMilitaryDuty { get; set; }
        public string TpActiveMilitaryType { get; set; } = string.Empty;
        public string TpCombatAreaServed { get; set; } = string.Empty;
        public string TpDateEnteredZone { get; set; } = string.Empty;
        public string TpDateReturned { get; set; } = string.Empty;
        public bool WasRentedPropertyExemptFromTax { get; set; }
    }
}
