/*
 * Visitor bases that turn a runtime value into a TResult. Every case defaults to an error, so a
 * subclass overrides only the value kinds it accepts. The resolved layer follows references and
 * reflected values back into the same visitor, so the value behind a reference is handled by the
 * overload for its own kind. The bool, double and int layers convert other scalars into their
 * target type and forward to that type's overload, which the concrete visitor overrides to produce
 * its result. Anything that cannot be converted ends in Visit with CalcValueError.InvalidValue.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions.BaseVisitors
{
    /// <summary>
    /// Base class to be used when a vist may return an error.
    /// The client can call once instead of a function visitor 
    /// call then a giant if statement.
    /// </summary>
    /// <typeparam name="TContext"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public abstract class RuntimeValueVisitorBase<TContext, TValue, TResult> : IRuntimeValueVisitor<TContext, TValue, TResult>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        /// <summary>
        /// This is the only abstract member, and every default in this class funnels into it.
        /// Implementing it alone gives a visitor that maps each value kind to the result for
        /// InvalidValue.
        /// </summary>
        public abstract TResult Visit(TContext context, CalcValueError value);

        /// <summary>
        /// Called for Empty or Unknown
        /// </summary>
        /// <param name="context"></param>
        /// <param name="specialType"></param>
        /// <returns></returns>
        public virtual TResult VisitSpecial(TContext context, VariantTypeNum specialType)
        {
            // Unhandled kinds report InvalidValue rather than throwing, so callers get a single
            // error path through the error overload.
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, double value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, int value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, string value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, bool value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, Guid value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, DateTime value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, EnhancedValue<TValue> value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, AppDefinedValue<TValue> value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, IEnumerable<TValue> valueList)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, byte[] value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, decimal value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, IReference value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult Visit(TContext context, RuntimeLambda<TValue> value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }

        public virtual TResult VisitReflected(TContext context, TValue value)
        {
            return Visit(context, CalcValueError.InvalidValue);
        }
    }

    public abstract class RuntimeValueVisitorResolvedBase<TContext, TValue, TResult> : RuntimeValueVisitorBase<TContext, TValue, TResult>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        /// <summary>
        /// Dispatches on ReferenceType. A reference type not listed here throws
        /// ArgumentOutOfRangeException instead of producing an error value.
        /// </summary>
        public override TResult Visit(TContext context, IReference reference)
        {
            switch (reference.ReferenceType)
            {
                case ReferenceType.Simple:
                    return VisitSimpleReference(context, reference);

                case ReferenceType.Indirect:
                    return VisitIndirectReference(context, reference as IHasIndirectReference);

                case ReferenceType.MatrixCell:
                    return VisitMatrixCellReference(context, reference as IMatrixCellReference);

                case ReferenceType.MatrixRange:
                    return VisitMatrixRangeReference(context, reference as IMatrixRangeReference);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected virtual TResult VisitSimpleReference(TContext context, IReference reference)
        {
            // The resolved value is dispatched again with this same visitor, so it reaches the
            // overload for its own kind. For example, a reference holding a string is handled by
            // the string overload.
            if (context.ReferenceResolver.TryResolveToValue(reference, out var value))
                return RuntimeValueProxy<TValue>.Accept(context, value, this);

            // A reference that cannot be resolved is reported as InvalidReference, which is kept
            // distinct from the InvalidValue used for wrong types.
            return Visit(context, CalcValueError.InvalidReference);
        }

        /// <summary>
        /// Matrix ranges are not resolved here and yield InvalidReference unless overridden; a
        /// cell is resolved to its value as a simple reference is.
        /// </summary>
        protected virtual TResult VisitMatrixRangeReference(TContext context, IMatrixRangeReference reference)
        {
            return Visit(context, CalcValueError.InvalidReference);
        }

        /// <summary>
        /// A matrix cell is passed on as a plain IReference and resolved exactly like a simple
        /// reference.
        /// </summary>
        protected virtual TResult VisitMatrixCellReference(TContext context, IMatrixCellReference reference)
        {
            return VisitSimpleReference(context, reference);
        }

        protected virtual TResult VisitIndirectReference(TContext context, IHasIndirectReference hasIndirectReference)
        {
            // Visiting the target reference re-enters the ReferenceType switch, so a chain of
            // indirections is followed until a non-indirect reference is reached. A missing target
            // gives InvalidName.
            var reference = hasIndirectReference.IndirectReference;
            if (reference != null)
                return Visit(context, reference);

            return Visit(context, CalcValueError.InvalidName);
        }

        public override TResult VisitReflected(TContext context, TValue value)
        {
            // The reflected value is dispatched again with this visitor, so it ends in the
            // overload for its own kind.
            return RuntimeValueProxy<TValue>.Proxy.Accept(context, value, this);
        }
    }

    /// <summary>
    /// Intermediary class that is resolved figure out which subclass should be called.
    /// </summary>
    /// <typeparam name="TContext"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public abstract class RuntimeValueVisitorResolvedValue<TContext, TValue, TResult> : RuntimeValueVisitorResolvedBase<TContext, TValue, TResult>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {   
    }

    /// <summary>
    /// Subclass for bool type conversions
    /// </summary>
    /// <typeparam name="TResult"></typeparam>
    /// <typeparam name="TContext"></typeparam>
    public abstract class RuntimeValueVisitorResolvedBool<TContext, TValue, TResult> : RuntimeValueVisitorResolvedValue<TContext, TValue, TResult>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        /// <summary>
        /// bool.TryParse accepts only "true" or "false", ignoring case and surrounding white space,
        /// so "1" or "yes" give InvalidValue. A parsed value goes to the bool overload, which the
        /// concrete visitor must override to get a result.
        /// </summary>
        public override TResult Visit(TContext context, string value)
        {
            if (!bool.TryParse(value, out var result))
                return Visit(context, CalcValueError.InvalidValue);
            return Visit(context, result);
        }

        public override TResult Visit(TContext context, double value)
        {
            // Any non-zero number is true and zero is false. NaN compares unequal to 0, so it also
            // gives true.
            return Visit(context, value != 0);
        }

        public override TResult Visit(TContext context, decimal value)
        {
            return Visit(context, value != 0);
        }

        public override TResult Visit(TContext context, int value)
        {
            return Visit(context, value != 0);
        }

        public override TResult VisitSpecial(TContext context, VariantTypeNum specialType)
        {
            // Empty counts as false. Any other special kind is passed to the string overload by
            // its enum name, which bool.TryParse rejects, so Unknown, for example, becomes
            // InvalidValue.
            if (specialType == VariantTypeNum.Empty)
                return Visit(context, false);

            return Visit(context, specialType.ToString());
        }
    }

    /// <summary>
    /// Subclass for double type conversions
    /// </summary>
    /// <typeparam name="TResult"></typeparam>
    /// <typeparam name="TContext"></typeparam>
    public abstract class RuntimeValueVisitorResolvedDouble<TContext, TValue, TResult> : RuntimeValueVisitorResolvedValue<TContext, TValue, TResult>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        public override TResult Visit(TContext context, string value)
        {
            // double.TryParse with no format provider uses the current culture, so text such as
            // "1,5" may parse differently from one culture to another. Text that fails to parse
            // gives InvalidValue.
            if (!double.TryParse(value, out var result))
                return Visit(context, CalcValueError.InvalidValue);
            return Visit(context, result);
        }

        public override TResult Visit(TContext context, bool value)
        {
            // true maps to 1.0 and false to 0.0, the same mapping the int subclass uses with 1 and
            // 0.
            return Visit(context, value ? 1.0 : 0.0);
        }

        public override TResult Visit(TContext context, decimal value)
        {
            // Converting from decimal to double can lose precision beyond about 15 to 17
            // significant digits.
            return Visit(context, (double)value);
        }

        public override TResult Visit(TContext context, int value)
        {
            return Visit(context, (double)value);
        }

        public override TResult Visit(TContext context, DateTime value)
        {
            // ToOADate gives whole days as the integer part and the time of day as the fraction,
            // so a time of 18:00 adds 0.75.
            return Visit(context, value.ToOADate()); 
        }

        public override TResult VisitSpecial(TContext context, VariantTypeNum specialType)
        {
            // Empty reads as 0.0. Unknown is passed to the string overload by name, fails to parse
            // and yields InvalidValue.
            if (specialType == VariantTypeNum.Empty)
                return Visit(context, 0.0);

            return Visit(context, specialType.ToString());
        }
    }

    /// <summary>
    /// Subclass for int type conversions
    /// </summary>
    /// <typeparam name="TContext"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public abstract class RuntimeValueVisitorResolvedInt<TContext, TValue, TResult> : RuntimeValueVisitorResolvedValue<TContext, TValue, TResult>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        public override TResult Visit(TContext context, string value)
        {
            // int.TryParse rejects decimals and out-of-range text, so "2.5" or "3000000000" give
            // InvalidValue rather than being rounded.
            if (!int.TryParse(value, out var result))
                return Visit(context, CalcValueError.InvalidValue);
            return Visit(context, result);
        }

        public override TResult Visit(TContext context, bool value)
        {
            return Visit(context, value ? 1 : 0);
        }

        public override TResult Visit(TContext context, decimal value)
        {
            // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            return Visit(context, (int)value);
        }

        public override TResult Visit(TContext context, double value)
        {
            // As with decimal, the cast drops the fraction, so 7.99 gives 7.
            return Visit(context, (int)value);
        }

        public override TResult VisitSpecial(TContext context, VariantTypeNum specialType)
        {
            // Empty reads as 0. Other special kinds are passed to the string overload by name and
            // end as InvalidValue.
            if (specialType == VariantTypeNum.Empty)
                return Visit(context, 0);

            return Visit(context, specialType.ToString());
        }
    }
}
