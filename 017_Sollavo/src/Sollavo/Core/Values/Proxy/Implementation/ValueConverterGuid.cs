/*
 * Converts a visited value to a nullable Guid. A Guid passes through unchanged, and a string
 * yields the parsed Guid, or null when TryParseGuid fails. Any other kind is handled by the base
 * helper.
 */
using System;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterGuid <TValue, TValueProxy> :CoreValueConverterHelper<TValue,Guid,TValueProxy> 
        where TValueProxy : IValueProxy<TValue>
    {
        public override Guid?   Visit(TValueProxy context, Guid value)
        {
            return new Nullable<Guid>(value);
        }

        public override Guid?   Visit(TValueProxy context, string value)
        {
            Guid outValue;
            return Net35CompatibilityHelper.TryParseGuid(value, out outValue) ? new Nullable<Guid>(outValue) : null;
        }
    }
}
