/*
 * Names, file name parts and default values shared by the tax diagnostics code, each a read-only
 * static property initialized once.
 */
namespace FenteDor.Diagnostics.Tax
{
    public static class TaxDiagnosticGlobals
    {
        public static string EFIN { get; } = "EFIN";
        public static string ExclusionsPath { get; } = "Exclusions Path";
        public static string DefaultMessagesPath { get; } = "HELP";
        public static string MessageFileExtension { get; } = ".HLP";
        public static string ExclusionsBaseName { get; } = "XCLUD";
        public static string WarningsBaseName { get; } = "WARN";
        public static string FederalWarnings { get; } = "0WARNING";
        public static string FederalExclusionsPrefix { get; } = "0E";
        public static string FederalWarningsPrefix { get; } = "0";
        public static string RegularSuffix { get; } = "E";
        public static string ExtensionSuffix { get; } = "X";
        /// <summary>
        /// Agency id of the federal return; TaxBinderDiagnosticContext.IsFederalEfileLegacy looks
        /// the federal context up with it.
        /// </summary>
        public static string FederalAgencyId { get; } = "US";
        public static string FederalAgencyTitle { get; } = "Federal";
        public static string StateCapabilities { get; } = "StateCapabilities.xml";
        public static string FedStateType { get; } = "Fed/State";
        public static string SAStateType { get; } = "STAND ALONE";
        public static string ResourcesAssembly { get; } = "FenteDor.Diagnostics.Tax.Resources";
        public static string ReturnHelper { get; } = "idTaxReturn";
        public static string BinderHelper { get; } = "idTaxBinder";
        public static string BinderStatusHelper { get; } = "idBinderStatus";
        public static string ReturnStatusHelper { get; } = "idReturnStatus";
        public static string TaxDataProviderHelper { get; } = "idTaxDataProvider";
        public static string TestDistrictCode { get; } = "00";
        /// <summary>
        /// One placeholder for the agency id: StateCapabilities passes an empty string for a
        /// federal agency, giving "0EFILE", and the agency id otherwise, so "NY" gives "0NYEFILE".
        /// </summary>
        public static string DefaultPatternFormNameFormat { get; } = "0{0}EFILE";

        public static string Extension4868Form { get; } = "X4868";
        public static string Extension2350Form { get; } = "X2350";
        public static string Extension7004Form { get; } = "X7004";
    }
}
