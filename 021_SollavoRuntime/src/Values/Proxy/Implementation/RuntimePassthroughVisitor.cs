/*
 * A default runtime visitor whose handlers for errors, references, runtime lambdas and reflected
 * values return context.Item2, the value being visited, unchanged. Resolution visitors derive from
 * it and override only the kinds they transform.
 */
namespace Sollavo.Runtime.Values.Proxy.Implementation
{
    using System;
    using Sollavo.Core;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.Reference;

    public class RuntimePassthroughVisitor<TContext, TValue> : PassthroughVisitor<TContext, TValue>, IRuntimeValueVisitor<Tuple<TContext, TValue>, TValue, TValue>
        where TValue : class
    {
        public virtual TValue Visit(Tuple<TContext, TValue> context, CalcValueError value)
        {
            // Errors pass through unchanged, so resolution carries them along as values.
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, IReference value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, RuntimeLambda<TValue> value)
        {
            return context.Item2;
        }

        public virtual TValue VisitReflected(Tuple<TContext, TValue> context, TValue value)
        {
            return context.Item2;
        }
    }
}
