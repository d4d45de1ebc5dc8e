/*
 * Converts a value held in a proxy encoding into a non-nullable struct result by visiting it. The
 * proxy decodes the value and calls back the Visit overload for that value's kind, and the
 * overload returns the converted result or null when that kind cannot be converted. Each overload
 * except the enhanced-value one returns null, so a derived converter overrides only the source
 * kinds it supports. ConvertValue and TryConvert turn a null result into an error flag or a false
 * return.
 */
using System;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public abstract class CoreValueConverterHelper<TValue, TResult, TValueProxy> : IValueVisitor<TValueProxy, TValue, TResult?>,
        IValueConverterHelper<TValueProxy, TValue, TResult>
        where TValueProxy : IValueProxy<TValue>
        where TResult : struct
    {
        /// <summary>
        /// gotError is only ever set to true and never cleared, so a caller can pass one flag
        /// through several conversions and check it once at the end. On failure the result is
        /// default(TResult), for example 0 for an int result.
        /// </summary>
        public virtual TResult ConvertValue(TValueProxy context, TValue value, ref bool gotError)
        {
            var result = context.Accept(context, value, this);

            if (result == null)
            {
                gotError = true;

                return default(TResult);
            }

            return result.Value;
        }

        public virtual bool TryConvert(TValueProxy context, TValue value, out TResult result)
        {
            var resultNullable = context.Accept(context, value, this);

            if (resultNullable == null)
            {
                result = default(TResult);

                return false;
            }

            result = resultNullable.Value;

            return true;
        }

        public virtual TResult? VisitSpecial(TValueProxy context, VariantTypeNum specialType)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, double value)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, int value)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, string value)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, bool value)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, Guid value)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, DateTime value)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, EnhancedValue<TValue> value)
        {
            // Unwraps the pair and dispatches its inner value again through this same converter,
            // so the extra data is dropped. For example, a pair whose value encodes an int
            // converts as that int.
            return ValueProxy<TValue>.Accept(context, value.Value, this);
        }

        public virtual TResult? Visit(TValueProxy context, AppDefinedValue<TValue> value)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, System.Collections.Generic.IEnumerable<TValue> valueList)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, byte[] value)
        {
            return null;
        }

        public virtual TResult? Visit(TValueProxy context, decimal value)
        {
            return null;
        }
    }
}
