/*
 * Fixed file name, table sizes and year bounds shared by the SSN database loader and its lookups.
 */
namespace FenteDor.Diagnostics.Tax.SSNDiagnostics
{
  class SSNDatabaseConstants
  {
    // Constants
    internal const string SSNDatabseFile = "SSNData.dat";
    internal const int SSNDataRecorsCount = 999;

    // Default State Id
    internal const int DeafaultStateId = 60;

		// Years of supported ssn number range
    internal const int StartOfSupportedYearsRange = 1951;
    internal const int EndOfSupportedYearsrange = 2010;

    /// <summary>
    /// 2010 − 1951 + 1 = 60 group bytes per record. Lookups stop at CurrentTaxYear 2006, which is
    /// index 55.
    /// </summary>
    internal const int SSNYearDataLength = EndOfSupportedYearsrange - StartOfSupportedYearsRange + 1;
    internal const int CurrentTaxYear = 2006;

    private SSNDatabaseConstants(){}
  }
}
