/*
 * Resolves references and reflected references into values, and resolves both parts of enhanced
 * values, through the visitor dispatch that RuntimeValueProxy exposes. Each visit carries the
 * resolver context paired with the value being visited, and any kind not overridden here falls to
 * the passthrough base.
 */
namespace Sollavo.Runtime.Reference
{
    using System;
    using Sollavo.Core;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.Values.Proxy;
    using Sollavo.Runtime.Values.Proxy.Implementation;

    public class ShallowResolveToValueVisitor<TValue> : RuntimePassthroughVisitor<ICanResolveReferences<TValue>, TValue>
        where TValue : class
    {
        private static readonly IRuntimeValueVisitor<Tuple<ICanResolveReferences<TValue>, TValue>, TValue, TValue> _singleton
            = new ShallowResolveToValueVisitor<TValue>();

        public static TValue Resolve(ICanResolveReferences<TValue> context, TValue valueToResolve)
        {
            return RuntimeValueProxy<TValue>.Accept(Tuple.Create(context, valueToResolve), valueToResolve, _singleton);
        }

        /// <summary>
        /// The resolved result is visited again, so a chain of references is followed until a value
        /// that is not a reference; a failed step at any point yields the invalid-value error.
        /// </summary>
        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, IReference value)
        {
            if (!context.Item1.ReferenceResolver.TryResolveToValue(value, out var result))
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return RuntimeValueProxy<TValue>.Accept(Tuple.Create(context.Item1, result), result, this);
        }

        /// <summary>
        /// Hands the reflected value back to this visitor so that whatever it holds is resolved
        /// too.
        /// </summary>
        public override TValue VisitReflected(Tuple<ICanResolveReferences<TValue>, TValue> context, TValue value)
        {
            return RuntimeValueProxy<TValue>.Accept(Tuple.Create(context.Item1, value), value, this);
        }

        public override TValue Visit(Tuple<ICanResolveReferences<TValue>, TValue> context, EnhancedValue<TValue> value)
        {
            var proxied = RuntimeValueProxy<TValue>.Proxy;
            var resolvedInnerValue = proxied.Accept(Tuple.Create(context.Item1, value.Value), value.Value, this);
            var resolvedExtraData = proxied.Accept(Tuple.Create(context.Item1, value.ExtraData), value.ExtraData, this);
            return proxied.CreateValue(EnhancedValue.Create(resolvedInnerValue, resolvedExtraData));
        }
    }
}
