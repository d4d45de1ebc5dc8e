using Sollavo.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
  public class TaxDiagnosticConstants
  {
    // App Settings
    public const string EFIN = "EFIN";
    /// <summary>
    /// App setting names; SSNDatabasePath must match the key that SSNDatabase reads.
    /// </summary>
    public const string ExclusionsPath = "Exclusions Path";
    public const string SSNDatabasePath = "SSNDatabase Path";

    /// <summary>
    /// Editorial app may use it to store it's messages and attributes
    /// </summary>
    public const string DefaultMessagesPath = "HELP";

    public const string MessageFileExtension = ".HLP";

    public const string ExclusionsBaseName = "XCLUD";
    public const string WarningsBaseName = "WARN";

    /// <summary>
    /// Federal file names are formed from these prefixes and the base names, such as "0E" plus
    /// "XCLUD".
    /// </summary>
    public const string FederalWarnings = "0WARNING";
    public const string FederalExclusionsPrefix = "0E";
    public const string FederalWarningsPrefix = "0";

    /// <summary>
    /// Suffix for a regular return versus an extension.
    /// </summary>
    public const string RegularSuffix = "E";
    public const string ExtensionSuffix = "X";

    public const string FederalAgencyId = "US";
    public const string FederalAgencyTitle = "Federal";


    public const string StateCapabilities = "StateCapabilities.xml";
    public const string FedStateType = "Fed/State";
    public const string SAStateType = "STAND ALONE";

    public const string ResourcesAssembly = "FenteDor.Diagnostics.Tax.Resources";

    // Help files IDs
    public const string ReturnHelper = "idTaxReturn";
    public const string BinderHelper = "idTaxBinder";
    public const string BinderStatusHelper = "idBinderStatus";
    public const string ReturnStatusHelper = "idReturnStatus";
    public const string TaxDataProviderHelper = "idTaxDataProvider";

    // Form Names, used for forms pattern type determination
    public const string Extension4868Form = "X4868";
    public const string Extension2350Form = "X2350";

    // Test district
    public const string TestDistrictCode = "00";

    // Pattern name format used when the name can't be determined from the pattern manager.
    public const string DefaultPatternFormNameFormat = "0{0}EFILE"; 
   }
}
