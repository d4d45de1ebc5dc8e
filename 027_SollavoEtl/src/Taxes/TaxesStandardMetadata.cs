/*
 * Declares a single shared metadata key: a boolean whose value is persisted, stored under a short
 * constant name. The class holds no instance state.
 */
using Sollavo.Core.Metadata;

namespace Sollavo.Etl.Taxes
{
    public sealed class TaxesStandardMetadata
    {
        private const string DataSlotSegmentIsLorviLinSpawnableStatementName = "DSITWSS";

        public TaxesStandardMetadata()
        {
        }

        public static readonly MetadataKey DataSlotSegmentIsLorviLinSpawnableStatement = new MetadataKey()
        {
            Name = DataSlotSegmentIsLorviLinSpawnableStatementName,
            IntrinsicType = typeof(bool),
            PersistValue = true
        };
    }
}
