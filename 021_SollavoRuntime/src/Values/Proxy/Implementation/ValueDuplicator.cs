/*
 * Copies a value from one value domain into another by visiting it in the source domain and
 * rebuilding it in the destination. DuplicateValue passes the source value and the shared Context
 * to the source proxy's Accept, with the duplicator itself as the visitor. Each Visit method then
 * calls the destination proxy's factory, and container kinds call DuplicateValue again on their
 * parts. The constructor creates the one Context object that every visit receives, so its
 * reference settings must be filled in before duplicating anything that holds a reference.
 */
namespace Sollavo.Runtime.Values.Proxy.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Sollavo.Core.UniformId;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.Reference;


    /// <summary>
    /// Carries what reference copying needs on the destination side. Both properties start null and
    /// the caller sets them.
    /// </summary>
    public class ValueDuplicatorContext 
    {
        public INavigableByUniformId DstIdNavigator { get; set; }
        public IReferenceCreator DstReferenceCreator { get; set; }
    }

    /// <summary>
    /// The value duplicator makes a copy of a value in a different value proxy - this allows 
    /// creation of a readonly copy of a value in one domain to be used in another
    /// </summary>
    /// <typeparam name="TSourceValue">The value type in the current value proxy</typeparam>
    /// <typeparam name="TDestValue">The target value type </typeparam>
    public class ValueDuplicator<TSourceValue, TDestValue> : IValueDuplicator<TSourceValue, TDestValue>, IRuntimeValueVisitor<ValueDuplicatorContext, TSourceValue, TDestValue>
        where TSourceValue : class 
        where TDestValue : class
    {
        /// <summary>
        /// The setter is private, so callers change this object's properties instead of replacing
        /// it, and nested copies see the same settings.
        /// </summary>
        public ValueDuplicatorContext Context { get; private set; }

        public ValueDuplicator()
        {
            Context = new ValueDuplicatorContext();
        }

        public TDestValue DuplicateValue(TSourceValue sourceValue)
        {
            return RuntimeValueProxy<TSourceValue>.Proxy.Accept(Context, sourceValue, this);
        }

        #region IRuntimeValueVisitor<TSourceValue,TDestValue> Members

        public TDestValue Visit(ValueDuplicatorContext context, double value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(ValueDuplicatorContext context, int value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(ValueDuplicatorContext context, string value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(ValueDuplicatorContext context, bool value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(ValueDuplicatorContext context, Guid value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(ValueDuplicatorContext context, DateTime value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(ValueDuplicatorContext context, CalcValueError value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        /// <summary>
        /// Only Unset, Empty and Sentinal have a destination factory here; any other special type
        /// number throws ArgumentOutOfRangeException.
        /// </summary>
        public TDestValue VisitSpecial(ValueDuplicatorContext context, VariantTypeNum typeNum)
        {
            var typeNumCopy = typeNum;
            switch (typeNumCopy)
            {
                case VariantTypeNum.Unset:
                    return RuntimeValueProxy<TDestValue>.Proxy.CreateUnsetValue();
                case VariantTypeNum.Empty:
                    return RuntimeValueProxy<TDestValue>.Proxy.CreateEmptyValue();
                case VariantTypeNum.Sentinal:
                    return RuntimeValueProxy<TDestValue>.Proxy.CreateSentinalValue();
                default:
                    throw new ArgumentOutOfRangeException("typeNum");
            }
        }

        /// <summary>
        /// Fails fast when no reference creator is set. DstIdNavigator must also be set, because
        /// its UniformId is passed as the first argument of DuplicateReference.
        /// </summary>
        public TDestValue Visit(ValueDuplicatorContext context, IReference value)
        {
            if (context.DstReferenceCreator == null)
            {
                throw new InvalidOperationException("Destination Reference Creator must be provide in order to duplicate references");
            }
            var ret = context.DstReferenceCreator.DuplicateReference(context.DstIdNavigator.UniformId, value);
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(ret);
        }

        public TDestValue Visit(ValueDuplicatorContext context, IEnumerable<TSourceValue> valueList)
        {
            // Each item goes through DuplicateValue, so nested lists and references are copied
            // recursively. Select is lazy, so the copies are made as CreateValueFromList
            // enumerates them.
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValueFromList(valueList.Select(DuplicateValue));
        }

        public TDestValue Visit(ValueDuplicatorContext context, EnhancedValue<TSourceValue> value)
        {
            // Both the main value and its extra data are duplicated recursively before the
            // destination enhanced value is built.
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(
                new EnhancedValue<TDestValue>(
                    DuplicateValue(value.Value), DuplicateValue(value.ExtraData)));
        }

        public TDestValue Visit(ValueDuplicatorContext context, AppDefinedValue<TSourceValue> value)
        {
            // The application type number is kept as is, and only the wrapped value is converted.
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(
                new AppDefinedValue<TDestValue>(value.AppTypeNum, DuplicateValue(value.Value)));
        }

        public TDestValue Visit(ValueDuplicatorContext context, byte[] value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        public TDestValue Visit(ValueDuplicatorContext context, decimal value)
        {
            return RuntimeValueProxy<TDestValue>.Proxy.CreateValue(value);
        }

        /// <summary>
        /// A lambda is built for one value type, so only a lambda of the destination type is kept.
        /// </summary>
        public TDestValue Visit(ValueDuplicatorContext context, RuntimeLambda<TSourceValue> value)
        {
            // The cast succeeds only when the source and destination value types are the same,
            // because RuntimeLambda<T> is one closed generic class per T. In that case the same
            // lambda object is shared, not copied; otherwise the result is an InvalidValue error.
            var lambda = (object)value as RuntimeLambda<TDestValue>;
            return lambda != null ? RuntimeValueProxy<TDestValue>.Proxy.CreateValue(lambda) : RuntimeValueProxy<TDestValue>.Proxy.CreateValue(CalcValueError.InvalidValue);
        }

        public TDestValue VisitReflected(ValueDuplicatorContext context, TSourceValue value)
        {
            // The inner value is duplicated first, then wrapped again as a reflected reference in
            // the destination domain.
            return RuntimeValueProxy<TDestValue>.Proxy.CreateReflectReference(DuplicateValue(value));
        }

        #endregion
    }
}
