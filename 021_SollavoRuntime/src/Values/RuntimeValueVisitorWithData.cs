/*
 * Base for runtime visitors that collect their result in a Data property instead of returning one.
 * Every Visit overload is virtual, returns default(UnusedType) and leaves Data alone. A subclass
 * overrides only the value kinds it cares about, as IsLambdaArgVisitor does for references, and
 * the caller reads Data once the visit is done.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Values
{
    public class RuntimeValueVisitorWithData<TContext, TValue, TData> : IRuntimeValueVisitor<TContext, TValue, UnusedType>
        where TValue : class
    {
        /// <summary>
        /// Starts at default(TData) and is never reset by this class, so an instance reused across
        /// visits keeps its earlier result.
        /// </summary>
        public TData Data { get; set; }

        /// <summary>
        /// Receives special variant kinds known only by their type number; ignored by default.
        /// </summary>
        public virtual UnusedType VisitSpecial(TContext context, VariantTypeNum specialType)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, double value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, int value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, string value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, bool value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, Guid value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, DateTime value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, EnhancedValue<TValue> value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, AppDefinedValue<TValue> value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, IEnumerable<TValue> valueList)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, byte[] value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, decimal value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, CalcValueError value)
        {
            return default;
        }

        /// <summary>
        /// References are ignored here; IsLambdaArgVisitor overrides this overload to set Data.
        /// </summary>
        public virtual UnusedType Visit(TContext context, IReference value)
        {
            return default;
        }

        public virtual UnusedType Visit(TContext context, RuntimeLambda<TValue> value)
        {
            return default;
        }

        public virtual UnusedType VisitReflected(TContext context, TValue value)
        {
            return default;
        }
    }
}
