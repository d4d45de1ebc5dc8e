/*
 * Performs the same visiting conversion as the struct version, but for reference-type results. The
 * visitor's result type is TResult itself, and null marks a value kind the converter does not
 * handle. Each Visit overload returns null unless a derived class overrides it, and the
 * enhanced-value overload unwraps the pair and converts its inner value instead.
 */
using System;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public abstract class CoreValueConverterHelperNullable<TValue, TResult, TValueProxy> : IValueVisitor<TValueProxy, TValue, TResult>,
        IValueConverterHelper<TValueProxy, TValue, TResult>
        where TValueProxy : IValueProxy<TValue>
        where TResult : class
    {
        /// <summary>
        /// A null result sets gotError and is also returned, so the caller gets null rather than a
        /// substitute default. The flag is never reset here.
        /// </summary>
        public virtual TResult ConvertValue(TValueProxy context, TValue value, ref bool gotError)
        {
            var result = context.Accept(context, value, this);

            if (null == result)
                gotError = true;

            return result;
        }

        public virtual bool TryConvert(TValueProxy context, TValue value, out TResult result)
        {
            // result is assigned the visitor's output directly, so on failure the out value is
            // already null.
            result = context.Accept(context, value, this);

            return null != result;
        }

        public virtual TResult VisitSpecial(TValueProxy context, VariantTypeNum specialType)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, double value)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, int value)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, string value)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, bool value)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, Guid value)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, DateTime value)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, EnhancedValue<TValue> value)
        {
            // Re-dispatches the wrapped value through this converter, so the pair's extra data
            // takes no part in the result.
            return ValueProxy<TValue>.Accept(context, value.Value, this);
        }

        public virtual TResult Visit(TValueProxy context, AppDefinedValue<TValue> value)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, System.Collections.Generic.IEnumerable<TValue> valueList)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, byte[] value)
        {
            return null;
        }

        public virtual TResult Visit(TValueProxy context, decimal value)
        {
            return null;
        }
    }
}
