/*
 * Unwraps a proxied value into a plain boxed object. Each visit returns its argument, so the
 * result is the int, string, Guid, list, enhanced value or other payload the proxy holds, and a
 * special state comes back as its VariantTypeNum. The convert helpers run this visitor through the
 * proxy and report failure only when the result is null, as with a null string, list or byte array
 * payload.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ActualValueVisitor<TValue, TValueProxy> : IValueVisitor<TValueProxy, TValue, object>, IValueConverterHelper<TValueProxy, TValue, object>
        where TValueProxy : IValueProxy<TValue>
    {
        #region Visitor Members

        public object VisitSpecial(TValueProxy context, VariantTypeNum specialType)
        {
            // Returned boxed, so a special state is never null and never counts as a conversion
            // error.
            return specialType;
        }

        public object Visit(TValueProxy context, double value)
        {
            return value;
        }

        public object Visit(TValueProxy context, int value)
        {
            return value;
        }

        public object Visit(TValueProxy context, string value)
        {
            return value;
        }

        public object Visit(TValueProxy context, bool value)
        {
            return value;
        }

        public object Visit(TValueProxy context, Guid value)
        {
            return value;
        }

        public object Visit(TValueProxy context, DateTime value)
        {
            return value;
        }

        public object Visit(TValueProxy context, IEnumerable<TValue> valueList)
        {
            return valueList;
        }

        public object Visit(TValueProxy context, EnhancedValue<TValue> value)
        {
            return value;
        }

        public object Visit(TValueProxy context, AppDefinedValue<TValue> value)
        {
            return value;
        }

        public object Visit(TValueProxy context, byte[] value)
        {
            return value;
        }

        public object Visit(TValueProxy context, decimal value)
        {
            return value;
        }

        #endregion

        #region Convert Function

        public virtual object ConvertValue(TValueProxy context, TValue value, ref bool gotError)
        {
            // The proxy serves both as the visiting target and as the context passed to each
            // visit.
            object converted = context.Accept(context, value, this);
            if (converted == null)
            {
                gotError = true;
            }
            return converted;
        }

        public virtual bool TryConvert(TValueProxy context, TValue value, out object result)
        {
            result = context.Accept(context, value, this);
            // Unlike ConvertValue, this reports the outcome through the return value instead of
            // the flag.
            return result != null;
        }

        #endregion
    }
}
