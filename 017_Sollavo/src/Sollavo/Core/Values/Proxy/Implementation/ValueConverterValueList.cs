/*
 * Converts a visited value to a sequence of values. A list is returned as it is, and a string
 * becomes one value per character, created lazily through context.CreateValue, so "ab" yields the
 * values "a" and "b".
 */
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ValueConverterValueList<TValue, TValueProxy>
        : CoreValueConverterHelperNullable<TValue, IEnumerable<TValue>, TValueProxy> where TValueProxy : IValueProxy<TValue>
    {

        public override IEnumerable<TValue> Visit(TValueProxy context, IEnumerable<TValue> value)
        {
            return value;
        }

        public override IEnumerable<TValue> Visit(TValueProxy context, string value)
        {
            return value.Select(c => context.CreateValue(c.ToString()));
        }
    }
}
