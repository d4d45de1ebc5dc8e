/*
 * Defines two visitor bases over the value kinds. PassthroughVisitor returns the TValue carried in
 * the context tuple for every kind and ignores what is visited. Its methods are virtual, so a
 * subclass can override only some kinds and leave the rest returning the original value.
 * SimpleDuplicatingVisitor instead rebuilds each visited value through the context's IValueCreator
 * methods, with one call per kind.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Values.Proxy
{
    // Implements the passthrough visitor
    public class PassthroughVisitor<TContext, TValue> : IValueVisitor<Tuple<TContext, TValue>, TValue, TValue>
    {
        #region IValueVisitor<TProxy,TValue,TValue> Members

        /// <summary>
        /// These base methods use only Item2; Item1 is available to overrides.
        /// </summary>
        public virtual TValue VisitSpecial(Tuple<TContext, TValue> context, VariantTypeNum specialType)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, double value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, int value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, string value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, bool value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, Guid value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, DateTime value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, EnhancedValue<TValue> value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, AppDefinedValue<TValue> value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, IEnumerable<TValue> valueList)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, byte[] value)
        {
            return context.Item2;
        }

        public virtual TValue Visit(Tuple<TContext, TValue> context, decimal value)
        {
            return context.Item2;
        }

        #endregion
    }

    /// <summary>
    /// The context supplies the CreateValue, CreateValueFromList and CreateSpecial calls that each
    /// method makes.
    /// </summary>
    public class SimpleDuplicatingVisitor<TProxy, TValue> :
        IValueVisitor<TProxy, TValue, TValue>
        where TValue : class
        where TProxy : IValueCreator<TValue>
    {
        public virtual TValue VisitSpecial(TProxy context, VariantTypeNum specialType)
        {
            // Special kinds such as Empty or Unset are rebuilt with CreateSpecial rather than
            // CreateValue.
            return context.CreateSpecial<TValue>(specialType);
        }

        public virtual TValue Visit(TProxy context, double value)
        {
            return context.CreateValue(value);
        }

        public virtual TValue Visit(TProxy context, int value)
        {
            return context.CreateValue(value);
        }

        public virtual TValue Visit(TProxy context, string value)
        {
            return context.CreateValue(value);
        }

        public virtual TValue Visit(TProxy context, bool value)
        {
            return context.CreateValue(value);
        }

        public virtual TValue Visit(TProxy context, Guid value)
        {
            return context.CreateValue(value);
        }

        public virtual TValue Visit(TProxy context, DateTime value)
        {
            return context.CreateValue(value);
        }

        public virtual TValue Visit(TProxy context, EnhancedValue<TValue> value)
        {
            // The enhanced value goes to CreateValue whole, so its Value and ExtraData are not
            // visited separately here.
            return context.CreateValue(value);
        }

        public virtual TValue Visit(TProxy context, AppDefinedValue<TValue> value)
        {
            // Likewise, the app type and the wrapped value go to CreateValue together.
            return context.CreateValue(value);
        }

        public virtual TValue Visit(TProxy context, IEnumerable<TValue> valueList)
        {
            // The sequence is passed on unread, so a lazy source is consumed only when
            // CreateValueFromList enumerates it.
            return context.CreateValueFromList(valueList);
        }

        public virtual TValue Visit(TProxy context, byte[] value)
        {
            return context.CreateValue(value);
        }

        public virtual TValue Visit(TProxy context, decimal value)
        {
            return context.CreateValue(value);
        }
    }
}
