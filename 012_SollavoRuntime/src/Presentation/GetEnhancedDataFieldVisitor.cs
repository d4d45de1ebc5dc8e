using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Structure.Active.Functions.MatrixFunctions
{
    /// <summary>
    /// Reads a named field of a value's enhanced data. An enhanced value carries its fields in its
    /// extra data: each field an enhanced value of its name and its value, a list of them when
    /// there are several.
    /// </summary>
    public static class GetEnhancedDataFieldVisitor
    {
        /// <summary>
        /// Null when the value is no enhanced value or has no field of that name.
        /// </summary>
        public static CalcValue GetField(CalcValue fieldName, CalcValue value)
        {
            var proxy = ValueProxy<CalcValue>.Proxy;
            if (value == null || !proxy.IsEnhancedValue(value))
                return null;
            bool gotError = false;
            var extraData = proxy.ConvertToEnhancedValue(value, ref gotError).ExtraData;
            var fields = proxy.IsValueList(extraData) ? ValueProxy<CalcValue>.ActualValue<IEnumerable<CalcValue>>(extraData) : new[] { extraData };
            foreach (var field in fields)
            {
                if (!proxy.IsEnhancedValue(field))
                    continue;
                var namedField = proxy.ConvertToEnhancedValue(field, ref gotError);
                if (Equals(namedField.Value, fieldName))
                    return namedField.ExtraData;
            }
            return null;
        }
    }
}
