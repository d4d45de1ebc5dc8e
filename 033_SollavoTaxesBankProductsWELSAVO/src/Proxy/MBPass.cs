namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    /// <summary>
    /// Identifier and schema version placed in the service parameters of the sign-on pass step.
    /// </summary>
    public static class MBPass
        {
        public static string Id
            {
            get
                {
                const string result = "MBPass";
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = "2.0";
                return result;
                }
            }
        }
    }
