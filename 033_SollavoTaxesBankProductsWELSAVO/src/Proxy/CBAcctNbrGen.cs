/*
 * Fixed service id and schema version 1.0 for the account number generation transaction, which
 * FCProcessor sends first.
 */
namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    public static class CBAcctNbrGen
        {
        public static string Id
            {
            get
                {
                return "CBAcctNbrGen";
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return "1.0";
                }
            }
        }
    }
