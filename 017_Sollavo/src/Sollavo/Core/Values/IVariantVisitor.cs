/*
 * Describes a visitor over Variant payloads, with one Visit overload for each payload kind. Each
 * overload takes a caller-supplied context and returns a result. This lets callers handle every
 * kind of variant without casting.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Core.Values
{
    public interface IVariantVisitor<in TContext,out TResult>
    {
        /// <summary>
        /// Handles variants that carry no payload and are identified only by their VariantTypeNum.
        /// </summary>
        TResult VisitSpecial(TContext context, VariantTypeNum specialType);

        TResult Visit(TContext context, double value);
        TResult Visit(TContext context, int value);
        TResult Visit(TContext context, String value);
        TResult Visit(TContext context, bool value);
        TResult Visit(TContext context, Guid value);
        TResult Visit(TContext context, DateTime value);

        TResult Visit(TContext context, EnhancedValue<Variant> pair);
        TResult Visit(TContext context, AppDefinedValue<Variant> value);
        TResult Visit(TContext context, IEnumerable<Variant> valueList);
        TResult Visit(TContext context, Byte[] value);
        TResult Visit(TContext context, Decimal value);

    }
}
