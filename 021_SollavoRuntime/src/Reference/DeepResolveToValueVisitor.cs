/*
 * Deep resolution extends the shallow visitor so that, besides resolving references, reflected
 * references and enhanced values, it also rebuilds app-defined values and lists with their inner
 * values resolved.
 */
namespace Sollavo.Runtime.Reference
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sollavo.Core;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.Values.Proxy;

    public class DeepResolveToValueVisitor<TValue> : ShallowResolveToValueVisitor<TValue>
        where TValue : class
    {
        private static readonly IRuntimeValueVisitor<Tuple<ICanResolveReferences<TValue>, TValue>, TValue, TValue> _singleton 
            = new DeepResolveToValueVisitor<TValue>();

        /// <summary>
        /// Hides the base Resolve with new so that the deep singleton is used; because nested
        /// visits pass this, values reached through inherited reference handlers are also resolved
        /// deeply.
        /// </summary>
        public static new TValue Resolve(ICanResolveReferences<TValue> context, TValue valueToResolve)
        {
            return RuntimeValueProxy<TValue>.Accept(Tuple.Create(context, valueToResolve), valueToResolve, _singleton);
        }

        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, AppDefinedValue<TValue> value)
        {
            var innerValue = RuntimeValueProxy<TValue>.Accept(Tuple.Create(context.Item1, value.Value), value.Value, this);
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(AppDefinedValue.Create(value.AppTypeNum, innerValue));
        }

        /// <summary>
        /// Resolves every list element, so a list of references becomes a list of their values.
        /// </summary>
        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, IEnumerable<TValue> valueList)
        {
            var proxy = RuntimeValueProxy<TValue>.Proxy;
            return proxy.CreateValueFromList(valueList.Select(v => proxy.Accept(Tuple.Create(context.Item1, v), v, this)));
        }
    }
}
