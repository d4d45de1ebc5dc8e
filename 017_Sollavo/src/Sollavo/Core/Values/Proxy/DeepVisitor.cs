/*
 * Flattens a nested value into a series of leaf visits on another visitor. The outer Accept passes
 * that inner visitor as its context, and _context is the context handed to the inner visitor on
 * each forward. Scalars and special states are forwarded as they are, while enhanced values,
 * app-defined values and lists are opened and their contents accepted recursively by this same
 * DeepVisitor, so the inner visitor never sees a container. Results are discarded as UnusedType.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Values.Proxy
{
    public class DeepVisitor<TContext, TValue, TVisitor> : IValueVisitor<TVisitor, TValue, UnusedType>
        where TVisitor : IValueVisitor<TContext, TValue, UnusedType>
        where TValue : class
    {
        /// <summary>
        /// The context given to the inner visitor on every forwarded leaf.
        /// </summary>
        protected readonly TContext _context;

        public DeepVisitor(TContext context)
        {
            _context = context;
        }

        #region IValueVisitor<TVisitor,TValue,UnusedType> Members

        public UnusedType VisitSpecial(TVisitor context, VariantTypeNum specialType)
        {
            context.VisitSpecial(_context, specialType);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, double value)
        {
            context.Visit(_context, value);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, int value)
        {
            context.Visit(_context, value);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, string value)
        {
            context.Visit(_context, value);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, bool value)
        {
            context.Visit(_context, value);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, System.Guid value)
        {
            context.Visit(_context, value);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, System.DateTime value)
        {
            context.Visit(_context, value);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, EnhancedValue<TValue> value)
        {
            // Value is walked before ExtraData, so the inner visitor sees the payload's leaves
            // ahead of those of the extra data.
            ValueProxy<TValue>.Accept(context, value.Value, this);
            ValueProxy<TValue>.Accept(context, value.ExtraData, this);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, AppDefinedValue<TValue> value)
        {
            // Only the wrapped value is walked; the application type number is not passed on.
            ValueProxy<TValue>.Accept(context, value.Value, this);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, IEnumerable<TValue> valueList)
        {
            // Elements are walked in list order, and nested lists are flattened depth first.
            foreach (var v in valueList)
            {
                ValueProxy<TValue>.Accept(context, v, this);
            }
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, byte[] value)
        {
            context.Visit(_context, value);
            return UnusedType.UnusedValue;
        }

        public UnusedType Visit(TVisitor context, decimal value)
        {
            context.Visit(_context, value);
            return UnusedType.UnusedValue;
        }

        #endregion
    }
}
