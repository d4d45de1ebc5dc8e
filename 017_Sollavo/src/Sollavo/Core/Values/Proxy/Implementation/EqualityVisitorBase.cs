/*
 * Serves as the base for the per-kind comparers used by exact equality. T is the already-decoded
 * first value, carried as the visitor context, and each overload receives the second value after
 * the proxy decodes it. Every overload returns false, so a subclass overrides only the one
 * overload matching its own kind. Any second value of another kind then compares unequal, for
 * example an int first value against a double second value.
 */
using System;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class EqualityVisitorBase<T, TValue> : IValueVisitor<T, TValue, bool>
    {
        public virtual bool VisitSpecial(T firstValue, VariantTypeNum specialType)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, double value)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, int value)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, string value)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, bool value)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, Guid value)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, DateTime value)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, EnhancedValue<TValue> value)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, AppDefinedValue<TValue> value)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, System.Collections.Generic.IEnumerable<TValue> valueList)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, byte[] value)
        {
            return false;
        }

        public virtual bool Visit(T firstValue, decimal value)
        {
            return false;
        }
    }
}
