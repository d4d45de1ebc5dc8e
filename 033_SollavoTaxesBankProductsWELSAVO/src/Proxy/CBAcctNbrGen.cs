namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    /// <summary>
    /// Identifier and schema version that FCProcessor uses for the number generation step.
    /// </summary>
    public static class CBAcctNbrGen
        {
        public static string Id
            {
            get
                {
                const string result = "CBAcctNbrGen";
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = "1.0";
                return result;
                }
            }
        }
    }
