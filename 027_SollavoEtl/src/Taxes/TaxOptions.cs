/*
 * Builds option sets for a tax run from constructor arguments. One constructor records the debug,
 * ignore-diagnostics, tax-year and validate-only settings through the shared static OptionFactory
 * keys. The other records the filing method, plus the EFIN, DCN serial and home center values,
 * under literal option names.
 */
using Sollavo.Etl.Taxes.Efiling;
using System;


namespace Sollavo.Etl.Taxes
{
    public class TaxOptions : Options
    {
        public static OptionFactory TaxYear = new OptionFactory("Tax-year");
        public static OptionFactory Debug = new OptionFactory("Debug");
        public static OptionFactory IgnoreDiagnosticErrors = new OptionFactory("Ignore-diagnostic-errors");
        public static OptionFactory ValidateOnly = new OptionFactory("Validate-only");

        public TaxOptions(bool debug, bool ignoreDiags, int? taxYear, bool validateOnly)
        {
            Add(Debug.Create(debug));
            Add(IgnoreDiagnosticErrors.Create(ignoreDiags));
            Add(TaxYear.Create(taxYear));
            Add(ValidateOnly.Create(validateOnly));
        }

        public TaxOptions(FilingMethod filingMethod, string efin, string serial, string homeCenter)
        {
            // Direct filing adds no method option. An unlisted FilingMethod throws before any
            // option is added, so no partial set is built.
            switch (filingMethod)
            {
                case FilingMethod.Piggyback:
                    Add(Option.Create("Piggyback", true));
                    break;
                case FilingMethod.StateOnly:
                    Add(Option.Create("State-only", true));
                    break;
                case FilingMethod.Direct:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("filingMethod");
            }

            Add(Option.Create("EFIN", efin));
            Add(Option.Create("DCN-serial", serial));
            Add(Option.Create("Home-center", homeCenter));
        }
    }
}
