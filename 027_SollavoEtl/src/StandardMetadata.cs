/*
 * Defines three shared metadata keys for data slot segments, each typed as bool. Only
 * DataSlotSegmentAllowsMultiple has PersistValue set to true; the other two have it set to false.
 */
using Sollavo.Core.Metadata;

namespace Sollavo.Etl
{
    public sealed class StandardMetadata
    {
        private const string DataSlotSegmentIsAttributeName = "IsAttribute";

        const string DataSlotSegmentAllowsMultipleName = "DSSAM";
        public static readonly MetadataKey DataSlotSegmentAllowsMultiple = new MetadataKey
        {
            Name = DataSlotSegmentAllowsMultipleName,
            IntrinsicType = typeof( bool ),
            PersistValue = true
        };

        public static readonly MetadataKey DataSlotSegmentIsAttribute = new MetadataKey
        {
            Name = DataSlotSegmentIsAttributeName,
            IntrinsicType = typeof( bool ),
            PersistValue = false
        };

        const string DataSlotSegmentMustExistName = "DSSME";

        public static readonly MetadataKey DataSlotSegmentMustExist = new MetadataKey
        {
            Name = DataSlotSegmentMustExistName,
            IntrinsicType = typeof( bool ),
            PersistValue = false
        };

    }
}
