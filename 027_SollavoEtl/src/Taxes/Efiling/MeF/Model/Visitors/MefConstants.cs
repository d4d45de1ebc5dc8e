/*
 * Holds the option name and default value used for the return header's software id.
 */
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public static class MefConstants
    {
        public static readonly string SoftwareIdOptionName = "SoftwareId";
        public static readonly IDataValue DefaultSoftwareId = ConstDataValue.Create("SOFTWARE_ID_PLACEHOLDER");
    }
}
