namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    /// <summary>
    /// Service identifiers and schema versions read by the classes in _SvcParms.cs. An identifier
    /// is the service family name (as "CB" and "MB" in FCXmlRequestBuilder); every schema is 1.0.
    /// </summary>
    internal static class Strings
        {
        internal const string OE = "OE";
        internal const string OE1 = "1.0";
        internal const string RC = "RC";
        internal const string RC1 = "1.0";
        internal const string IS = "IS";
        internal const string IS1 = "1.0";
        internal const string EN = "EN";
        internal const string EN1 = "1.0";
        internal const string AT = "AT";
        internal const string AT1 = "1.0";
        internal const string TSCC = "TSCC";
        internal const string TSCC1 = "1.0";
        internal const string CW = "CW";
        internal const string CW1 = "1.0";
        internal const string CB_ID = "CB";
        internal const string CB1 = "1.0";
        internal const string TP = "TP";
        internal const string TP1 = "1.0";
        internal const string MRF = "MRF";
        internal const string MRF1 = "1.0";
        internal const string MB = "MB";
        internal const string MB1 = "1.0";
        }
    }
