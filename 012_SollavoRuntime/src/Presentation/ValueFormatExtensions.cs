/*
 * Converts between ValueFormat and ValueFormatDelta. ToDelta marks both fields as present.
 * ToValueFormat fills an absent format with an empty string and an absent type with String. Apply
 * overlays a delta on an existing format and keeps every field the delta leaves unset.
 */
using System;
using Sollavo.Core;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation
{
    public static class ValueFormatExtensions
    {
        public static ValueFormatDelta ToDelta(this ValueFormat format)
        {
            return new ValueFormatDelta
            {
                Format = Optional.Create(format.Format),
                ValueFormatType = Optional.Create(format.ValueFormatType),
            };
        }

        public static ValueFormat ToValueFormat(this ValueFormatDelta delta)
        {
            return new ValueFormat(
                delta.Format.HasValue ? delta.Format.Value : string.Empty,
                delta.ValueFormatType.HasValue ? delta.ValueFormatType.Value : ValueFormatType.String);
        }

        public static ValueFormat Apply(this ValueFormat fmt, ValueFormatDelta delta)
        {
            // For example, a delta with only ValueFormatType set keeps fmt's Format string and
            // takes the delta's type.
            return new ValueFormat(
                delta.Format.HasValue ? delta.Format.Value : fmt.Format,
                delta.ValueFormatType.HasValue ? delta.ValueFormatType.Value : fmt.ValueFormatType);
        }
    }
}
