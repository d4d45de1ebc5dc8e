/*
 * String keys for report items, kept as constants so producers and readers use the same names.
 */
namespace Sollavo.Etl.Taxes.Efiling.MeF
{
    public static class MefReportItemNames
    {
        public const string SchemaVersion = "SchemaVersion";
        public const string ReturnTimeStamp = "ReturnTimeStamp";
    }
}
