/*
 * Describes a change to a value format, where each field can be unset (leave as is), set to null,
 * or set to a value. The constructor calls Empty so both fields start unset. The With methods
 * return this so calls can be chained.
 */
using System.Runtime.Serialization;
using Sollavo.Core;
using Sollavo.Runtime.Calculation.Formatting;

namespace Sollavo.Runtime.Presentation.Delta
{
    [DataContract]
    public class ValueFormatDelta
    {
        public ValueFormatDelta() 
        { Empty(); }
        [DataMember(Order = 1)]
        public Optional<ValueFormatType> ValueFormatType { get; set; }
        [DataMember(Order = 2)]
        public Optional<string> Format { get; set; }

        public ValueFormatDelta Empty()
        {
            ValueFormatType = Optional<ValueFormatType>.Empty;
            Format = Optional<string>.Empty;
            return this;
        }

        /// <summary>
        /// A null argument records an explicit null, which differs from leaving the field unset via
        /// Empty.
        /// </summary>
        public ValueFormatDelta WithValueFormatType(ValueFormatType? fmtType)
        {
            ValueFormatType = fmtType == null 
                ? Optional.CreateNull<ValueFormatType>() 
                : Optional.Create(fmtType.Value);
            return this;
        }

        public ValueFormatDelta WithFormat(string format)
        {
            Format = format == null 
                ? Optional.CreateNull<string>() 
                : Optional.Create(format);
            return this;
        }
    }
}
