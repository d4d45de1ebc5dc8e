/*
 * Rebuilds a value with only its simple references replaced by their resolved values, descending
 * into app-defined values, enhanced values and lists. Unlike the shallow visitor, it does not
 * visit a resolved value again. Reflected references are not followed, because the inherited
 * handler returns them unchanged. It keeps no singleton, so callers create an instance.
 */
namespace Sollavo.Runtime.Reference
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sollavo.Core;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.Values.Proxy;
    using Sollavo.Runtime.Values.Proxy.Implementation;

    public class ForceResolveLambdaArgumentsVisitor<TValue> : RuntimePassthroughVisitor<ICanResolveReferences<TValue>, TValue>
        where TValue : class
    {
        /// <summary>
        /// context.Item2 is the value being visited, so references of any other type come back
        /// unchanged; a simple reference that fails to resolve becomes the runtime invalid-value
        /// error.
        /// </summary>
        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, IReference value)
        {
            if (value.ReferenceType == ReferenceType.Simple)
            {
                if (!context.Item1.ReferenceResolver.TryResolveToValue(value, out var result))
                {
                    return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
                }
                else
                {
                    return result;
                }
            } 

            return context.Item2;
        }

        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, AppDefinedValue<TValue> value)
        {
            var innerValue = RuntimeValueProxy<TValue>.Accept(Tuple.Create(context.Item1, value.Value), value.Value, this);
            
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(AppDefinedValue.Create(value.AppTypeNum, innerValue));
        }

        /// <summary>
        /// Both the wrapped value and its extra data are resolved before the enhanced value is
        /// rebuilt.
        /// </summary>
        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, EnhancedValue<TValue> value)
        {
            var resolvedInnerValue = RuntimeValueProxy<TValue>.Accept(Tuple.Create(context.Item1, value.Value), value.Value, this);
            var resolvedExtraData = RuntimeValueProxy<TValue>.Accept(Tuple.Create(context.Item1, value.ExtraData), value.ExtraData, this);

            return RuntimeValueProxy<TValue>.Proxy.CreateValue(EnhancedValue.Create(resolvedInnerValue, resolvedExtraData));
        }

        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, IEnumerable<TValue> valueList)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(valueList.Select(v => RuntimeValueProxy<TValue>.Accept(Tuple.Create(context.Item1, v), v, this)));
        }
    }
}
