/*
 * String constants describing each package, three per package: a long name, a two-letter short
 * code and a one-letter id. There are twelve packages. For most of them the short code is the id
 * letter doubled, such as "SS" and "S". Individual's short code "US" matches
 * TaxDiagnosticConstants.FederalAgencyId.
 */
namespace FenteDor.Diagnostics.Tax
{
	public sealed class PackageNameConstants
	{
		/// <summary>
		/// Each group below is long name, short code, id, in that order.
		/// </summary>
		public const string Individual = "Individual";
		public const string IndividualShort = "US";
        public const string IndividualId = "";

		public const string SCorp = "SCorp";
		public const string SCorpShort = "SS";
        public const string SCorpId = "S";

		public const string CCorp = "CCorp";
		public const string CCorpShort = "CC";
        public const string CCorpId = "C";

		public const string Partnership = "Partnership";
		public const string PartnershipShort = "PP";
        public const string PartnershipId = "P";

		public const string Fiduciary = "Fiduciary";
		public const string FiduciaryShort = "FF";
        public const string FiduciaryId = "F";

		public const string Organizer = "Organizer";
		public const string OrganizerShort = "OO";
        public const string OrganizerId = "O";

		public const string EmplBenefitR = "EmplBenefitR";
		public const string EmplBenefitRShort = "BB";
        public const string EmplBenefitRId = "B";

		public const string EstateTax = "EstateTax";
		public const string EstateTaxShort = "EE";
        public const string EstateTaxId = "E";

		public const string GiftTax = "GiftTax";
		public const string GiftTaxShort = "GG";
        public const string GiftTaxId = "G";

		public const string ExemptOrgR = "ExemptOrgR";
		public const string ExemptOrgRShort = "XX";
        public const string ExemptOrgRId = "X";

		public const string Misc = "Misc";
		public const string MiscShort = "MM";
        public const string MiscId = "M";

		/// <summary>
		/// The long name here is shortened, and neither the short code "PR" nor the id "U" follows
		/// the doubled-letter pattern.
		/// </summary>
		public const string PuertoRicoIndividual = "PuertoRicoInd";
		public const string PuertoRicoIndividualShort = "PR";
        public const string PuertoRicoIndividualId = "U";
	}
}
