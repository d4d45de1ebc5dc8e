/*
 * Walks a value inside a lambda call and replaces references to lambda arguments with their
 * values. A simple reference is resolved through the context's reference resolver. App-defined
 * values, enhanced values and lists are first checked with a deep IsLambdaArgVisitor walk. Only
 * when a nested argument reference turns up is the value visited again with
 * ForceResolveLambdaArgumentsVisitor. A value that needs nothing comes back as the original held
 * in context.Item2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Reference
{
    public class ResolveLambdaArgumentsVisitor<TValue> :RuntimePassthroughVisitor<ICanResolveReferences<TValue>, TValue>
        where TValue :class
    {
        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, IReference value)
        {
            if (value.ReferenceType == ReferenceType.Simple)
            {
                // A simple reference the resolver cannot turn into a value becomes the runtime
                // invalid-value error instead of staying a reference.
                if (!context.Item1.ReferenceResolver.TryResolveToValue(value, out TValue result))
                {
                    return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
                }
                return result;
            }

            // Cell, range and indirect references are returned as the original value, untouched.
            return context.Item2;
        }

        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, AppDefinedValue<TValue> value)
        {
            if (NeedsResolve(value.Value))
            {
                var forceResolveVisitor =
                    new ForceResolveLambdaArgumentsVisitor<TValue>();
                return RuntimeValueProxy<TValue>.Accept(context, context.Item2, forceResolveVisitor);
            }

            return context.Item2;
        }

        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, EnhancedValue<TValue> value)
        {
            // The forced pass runs when either the main value or its extra data holds an argument
            // reference.
            if (NeedsResolve(value.Value) || NeedsResolve(value.ExtraData))
            {
                var forceResolveVisitor =
                    new ForceResolveLambdaArgumentsVisitor<TValue>();
                return RuntimeValueProxy<TValue>.Accept(context, context.Item2, forceResolveVisitor);
            }

            return context.Item2;
        }

        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, IEnumerable<TValue> valueList)
        {
            // Any stops at the first element that holds an argument reference; a list without one
            // is returned unchanged.
            if (valueList.Any(NeedsResolve))
            {
                var forceResolveVisitor =
                    new ForceResolveLambdaArgumentsVisitor<TValue>();
                return RuntimeValueProxy<TValue>.Accept(context, context.Item2, forceResolveVisitor);
            }

            return context.Item2;
        }

        private static bool NeedsResolve(TValue value)
        {
            // The IsLambdaArgVisitor is handed to the deep walk as its context. Its Data starts
            // false and is read back after Accept returns.
            var deepVisit = new RuntimeDeepVisitor<UnusedType, TValue>(default);
            var result = new IsLambdaArgVisitor<TValue>();
            RuntimeValueProxy<TValue>.Accept(result, value, deepVisit);
            return result.Data;
        }
    }
}
