/*
 * Fixed service id and schema version 2.0 for the transaction FCProcessor sends second, between
 * account number generation and the new card request.
 */
namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    public static class MBPass
        {
        public static string Id
            {
            get
                {
                return "MBPass";
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return "2.0";
                }
            }
        }
    }
