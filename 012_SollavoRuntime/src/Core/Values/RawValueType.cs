using Sollavo.Core.Values.Proxy;

namespace Sollavo.Core.Values
{
    /// <summary>
    /// The kinds of a raw value under the forms runtime's names, numbered as the value proxies
    /// number them (VariantTypeNum, then the runtime's own kinds from 32 on).
    /// </summary>
    public enum RawValueType
    {
        Invalid = VariantTypeNum.Unknown,
        Unset = VariantTypeNum.Unset,
        Empty = VariantTypeNum.Empty,
        RawValue = VariantTypeNum.Double,
        Digit = VariantTypeNum.Int32,
        Text = VariantTypeNum.String,
        YesNo = VariantTypeNum.Boolean,
        ImportedObjectGuid = VariantTypeNum.Guid,
        DateTime = VariantTypeNum.DateTime,
        ValueList = VariantTypeNum.ValueList,
        Binary = VariantTypeNum.ByteArray,
        ExactDecimal = VariantTypeNum.Decimal,
        EnhancedValue = VariantTypeNum.EnhancedValue,
        StickyEmpty = VariantTypeNum.Sentinal,
        AppDefined = VariantTypeNum.AppDefined,
        Error = 32,
        Reference = 33,
        LateBound = Reference,
        DataArrayContainer = 34,
        ArrayRef = 35,
        Array = 37,
        // A range value; no value proxy reports this kind.
        Range = 39,
        // A date without its time; no value proxy reports this kind either.
        Date = 40,

        // The names the presentation code gives the same kinds.
        Blank = Empty,
        Double = RawValue,
        Int = Digit,
        String = Text,
        Bool = YesNo,

        // The names the active model gives them.
        Int32 = Digit,
        Boolean = YesNo,
        Guid = ImportedObjectGuid,
        Decimal = ExactDecimal,
        List = ValueList,
        ReducedArray = Array,
        ColumnArrayRef = ArrayRef,
    }
}
