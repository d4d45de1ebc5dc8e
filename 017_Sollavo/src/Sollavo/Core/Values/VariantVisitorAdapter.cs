/*
 * Lets a visitor written against Variant receive values from the raw-value visiting machinery.
 * Scalar, special, byte-array and decimal visits pass straight through to the inner visitor. The
 * three composite forms hold raw TValue parts, so each part is first wrapped with
 * Variant.FromRawValue before the inner visitor is called. These are the enhanced pair, the
 * app-defined value and the list. The adapter keeps no state beyond the inner visitor, and each
 * call returns exactly what the inner visitor returns.
 */
namespace Sollavo.Core.Values
{
    using Proxy;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DateTime = System.DateTime;
    using Guid = System.Guid;

    public class VariantVisitorAdapter<TContext, TValue, TResult> : IValueVisitor<TContext, TValue, TResult>
    {
        private readonly IVariantVisitor<TContext, TResult> _inner;

        public VariantVisitorAdapter(IVariantVisitor<TContext, TResult> inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// Exposes the wrapped visitor so callers can reach the Variant-level visitor behind the
        /// adapter.
        /// </summary>
        public IVariantVisitor<TContext, TResult> Inner => _inner;

        public TResult VisitSpecial(TContext context, VariantTypeNum specialType)
        {
            return Inner.VisitSpecial(context, specialType);
        }

        public TResult Visit(TContext context, double value)
        {
            return Inner.Visit(context, value);
        }

        public TResult Visit(TContext context, int value)
        {
            return Inner.Visit(context, value);
        }

        public TResult Visit(TContext context, string value)
        {
            return Inner.Visit(context, value);
        }

        public TResult Visit(TContext context, bool  value)
        {
            return Inner.Visit(context, value);
        }

        public TResult Visit(TContext context, Guid  value)
        {
            return Inner.Visit(context, value);
        }

        public TResult Visit(TContext context, DateTime  value)
        {
            return Inner.Visit(context, value);
        }

        public TResult Visit(TContext context, EnhancedValue<TValue> value)
        {
            // Both halves are converted, the main value and its extra data, and the inner visitor
            // receives a new EnhancedValue built from the two Variants.
            return Inner.Visit(context, 
                new EnhancedValue<Variant>(
                    Variant.FromRawValue<TValue>(value.Value),
                    Variant.FromRawValue<TValue>(value.ExtraData)
                ));
        }

        public TResult Visit(TContext context, AppDefinedValue<TValue> value)
        {
            // The app type number is copied unchanged, and only the payload is wrapped as a
            // Variant.
            return Inner.Visit(context,
                new AppDefinedValue<Variant>(
                    value.AppTypeNum,
                    Variant.FromRawValue<TValue>(value.Value)
                ));
        }

        public TResult Visit(TContext context, IEnumerable<TValue> valueList)
        {
            // Select is lazy, so each element is converted only when the inner visitor enumerates
            // it, and enumerating twice converts twice. A null list makes Select throw
            // ArgumentNullException.
            return Inner.Visit(context, valueList.Select((v) => Variant.FromRawValue<TValue>(v)));
        }


        public TResult Visit(TContext context, byte[] value)
        {
            return Inner.Visit(context, value);
        }

        public TResult Visit(TContext context, decimal value)
        {
            return Inner.Visit(context, value);
        }
    }
}
