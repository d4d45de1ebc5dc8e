/*
 * Shared string constants for the tax diagnostics: setting names for paths, pieces of message and
 * exclusion file names, the federal agency id and title, module and form ids, helper ids and a
 * resources assembly name. Values are compared as written, so any change here changes every lookup
 * that uses them.
 */
namespace FenteDor.Diagnostics.Tax
{
	public class TaxDiagnosticConstants
	{
		public const string EFIN                     = "EFIN";

		/// <summary>
		/// These setting names contain spaces, which are part of the value.
		/// </summary>
		public const string ExclusionsPath			 = "Exclusions Path";
		public const string SSNDatabasePath		     = "SSNDatabase Path";

		/// <summary>
		/// The extension includes its leading dot and is upper case.
		/// </summary>
		public const string DefaultMessagesPath      = "HELP";
		public const string MessageFileExtension     = ".HLP";

		public const string ExclusionsBaseName       = "XCLUD";
		public const string WarningsBaseName         = "WARN";
		public const string FederalWarnings          = "0WARNING";

		/// <summary>
		/// Both federal prefixes begin with "0".
		/// </summary>
		public const string FederalExclusionsPrefix  = "0E";
		public const string FederalWarningsPrefix    = "0";

		public const string RegularSuffix            = "E";
		public const string ExtensionSuffix          = "X";

		/// <summary>
		/// This equals PackageNameConstants.IndividualShort.
		/// </summary>
		public const string FederalAgencyId          = "US";

		public const string SVModule                 = "SV";

		public const string MISBT1                   = "M1";
		public const string MISBT2                   = "M2";

		public const string FederalAgencyTitle       = "Federal";

		/// <summary>
		/// The file name of the state capabilities data, written with its extension.
		/// </summary>
		public const string StateCapabilities        = "StateCapabilities.xml";

		/// <summary>
		/// "Fed/State" contains a slash and "STAND ALONE" a space, both part of the values.
		/// </summary>
		public const string FedStateType             = "Fed/State";
		public const string SAStateType              = "STAND ALONE";

		public const string ResourcesAssembly        = "FenteDor.Diagnostics.Tax.Resources";

		/// <summary>
		/// Each helper id starts with "id".
		/// </summary>
		public const string ReturnHelper             = "idTaxReturn";
		public const string BinderHelper             = "idTaxBinder";
		public const string BinderStatusHelper       = "idBinderStatus";
		public const string ReturnStatusHelper       = "idReturnStatus";
		public const string TaxDataProviderHelper    = "idTaxDataProvider";

		/// <summary>
		/// Both extension form names carry an "X" prefix before the number.
		/// </summary>
		public const string Extension4868Form        = "X4868";
		public const string Extension2350Form        = "X2350";

		public const string TestDistrictCode         = "00";

	}
}
