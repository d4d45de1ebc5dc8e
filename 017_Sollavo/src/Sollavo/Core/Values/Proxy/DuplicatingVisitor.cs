/*
 * Copies a value from one proxied representation to another by visiting the source and rebuilding
 * each part with the destination proxy. Scalars are recreated directly, the three special states
 * map to their destination counterparts, and lists, enhanced values and app-defined values are
 * rebuilt with their parts converted recursively by this same visitor. The container visits are
 * virtual, so a subclass can change how nested parts are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Values.Proxy
{
    public class DuplicatingVisitor<TSourceValue, TDestValue> : IValueVisitor<UnusedType, TSourceValue, TDestValue>
    {
        public TDestValue VisitSpecial(UnusedType context, VariantTypeNum specialType)
        {
            switch (specialType)
            {
                case VariantTypeNum.Unset:
                    return ValueProxy<TDestValue>.Proxy.CreateUnsetValue();
                case VariantTypeNum.Empty:
                    return ValueProxy<TDestValue>.Proxy.CreateEmptyValue();
                case VariantTypeNum.Sentinal:
                    return ValueProxy<TDestValue>.Proxy.CreateSentinalValue();
            }
            // Any special type other than Unset, Empty and Sentinal throws
            // ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException("specialType");
        }

        public TDestValue Visit(UnusedType context, double value)
        {
            return ValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(UnusedType context, int value)
        {
            return ValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(UnusedType context, string value)
        {
            return ValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(UnusedType context, bool value)
        {
            return ValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(UnusedType context, Guid value)
        {
            return ValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(UnusedType context, DateTime value)
        {
            return ValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public virtual TDestValue Visit(UnusedType context, IEnumerable<TSourceValue> valueList)
        {
            // Select is lazy, so elements are converted only as the destination proxy enumerates
            // the sequence, in list order.
            return ValueProxy<TDestValue>.Proxy.CreateValueFromList(valueList.Select(v => ValueProxy<TSourceValue>.Accept(context, v, this)));
        }

        public virtual TDestValue Visit(UnusedType context, EnhancedValue<TSourceValue> value)
        {
            // C# evaluates arguments left to right, so Value is converted before ExtraData.
            return ValueProxy<TDestValue>.Proxy.CreateValue(new EnhancedValue<TDestValue>(ValueProxy<TSourceValue>.Accept(context, value.Value, this), ValueProxy<TSourceValue>.Accept(context, value.ExtraData, this)));
        }

        public virtual TDestValue Visit(UnusedType context, AppDefinedValue<TSourceValue> value)
        {
            // The application type number is copied unchanged, and only the wrapped value is
            // converted.
            return ValueProxy<TDestValue>.Proxy.CreateValue(new AppDefinedValue<TDestValue>(value.AppTypeNum, ValueProxy<TSourceValue>.Accept(context, value.Value, this)));
        }

        public TDestValue Visit(UnusedType context, byte[] value)
        {
            return ValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(UnusedType context, decimal value)
        {
            return ValueProxy<TDestValue>.Proxy.CreateValue(value);
        }
    }
}
