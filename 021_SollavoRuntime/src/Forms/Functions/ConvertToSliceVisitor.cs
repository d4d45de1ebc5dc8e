/*
 * Converts a runtime value into an ISlice by double dispatch. Create passes the value and one
 * shared visitor instance to RuntimeValueProxy.Accept, which calls back the Visit overload that
 * matches the value's kind. Numbers become integer slices, strings and plain lists become slices
 * over their values, fixed ranges become start/end/step slices, and lambda-like values become
 * lambda slices. Wrapper values are unwrapped and dispatched again. Every other kind yields null,
 * so callers must read null as "cannot be used as a slice".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    public class ConvertToSliceVisitor<TValue> :
           IRuntimeValueVisitor<UnusedType, TValue, ISlice<TValue>>
        where TValue : class
    {
        /// <summary>
        /// The visitor keeps no state, so one instance per TValue serves every Create call.
        /// </summary>
        static readonly IRuntimeValueVisitor<UnusedType, TValue, ISlice<TValue>> _singleton = new ConvertToSliceVisitor<TValue>();

        public static ISlice<TValue> Create(TValue value)
        {
            // The context argument carries nothing, so its default value is enough to start the
            // dispatch.
            return RuntimeValueProxy<TValue>.Accept(default(UnusedType), value, _singleton);
        }

        public ISlice<TValue> VisitSpecial(UnusedType context, VariantTypeNum specialType)
        {
            return null;
        }

        /// <summary>
        /// The cast truncates toward zero, so 2.9 gives the same slice as 2 and -2.9 the same as
        /// -2.
        /// </summary>
        public ISlice<TValue> Visit(UnusedType context, double value)
        {
            return Slice.Create<TValue>((int)value);
        }

        public ISlice<TValue> Visit(UnusedType context, int value)
        {
            return Slice.Create<TValue>(value);
        }

        /// <summary>
        /// The string is not split into characters; it becomes a one-element slice that holds the
        /// string as a single value.
        /// </summary>
        public ISlice<TValue> Visit(UnusedType context, string value)
        {
            return Slice.Create<TValue>(new TValue[] { RuntimeValueProxy<TValue>.Proxy.CreateValue(value) });
        }

        /// <summary>
        /// Booleans have no slice form, and neither do Guid, DateTime, byte arrays, errors,
        /// references or special values; each of these yields null.
        /// </summary>
        public ISlice<TValue> Visit(UnusedType context, bool value)
        {
            return null;
        }

        public ISlice<TValue> Visit(UnusedType context, Guid value)
        {
            return null;
        }

        public ISlice<TValue> Visit(UnusedType context, DateTime value)
        {
            return null;
        }

        /// <summary>
        /// Only the wrapped inner value decides the result, because it is sent through this same
        /// visitor again.
        /// </summary>
        public ISlice<TValue> Visit(UnusedType context, EnhancedValue<TValue> value)
        {
            return RuntimeValueProxy<TValue>.Accept(context, value.Value, this);
        }

        public ISlice<TValue> Visit(UnusedType context, AppDefinedValue<TValue> sliceRange)
        {
            switch (sliceRange.AppTypeNum)
            {
                case (int)FormsVariantExtensionTypeNum.FixedRange:
                    {
                        // A fixed range must hold a list of two or three values: start, end and an
                        // optional step.
                        if (RuntimeValueProxy<TValue>.Proxy.IsValueList(sliceRange.Value))
                        {
                            var items = RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(sliceRange.Value).ToList();
                            if (items.Count >= 2 && items.Count <= 3)
                            {
                                // One flag is shared by all the conversions, so if any of them
                                // fails the whole range returns null.
                                bool gotError = false;
                                int left = RuntimeValueProxy<TValue>.Proxy.ConvertToInt32(items[0], ref gotError);
                                int right = RuntimeValueProxy<TValue>.Proxy.ConvertToInt32(items[1], ref gotError);
                                // With no third item the step defaults to 1. For example, [2, 8]
                                // gives (2, 8, 1), while [0, 10, 2] gives (0, 10, 2).
                                int step = items.Count == 3 ? RuntimeValueProxy<TValue>.Proxy.ConvertToInt32(items[2], ref gotError) : 1;
                                if (!gotError)
                                {
                                    return Slice.Create<TValue>(left, right, step);
                                }
                            }
                        }
                        // Reached when the value is not a list, when the list has fewer than two
                        // or more than three items, or when an item fails integer conversion.
                        return null;
                    }
                case (int)FormsVariantExtensionTypeNum.Lambda:
                case (int)FormsVariantExtensionTypeNum.CompareLambda:
                case (int)FormsVariantExtensionTypeNum.ParseLambda:
                    {
                        // The lambda slice wraps the application-defined value itself, turned back
                        // into a TValue, and not its inner value.
                        return Slice.CreateLambda(true, RuntimeValueProxy<TValue>.Proxy.CreateValue(sliceRange));
                    }
                default:
                    return null;
            }
        }

        public ISlice<TValue> Visit(UnusedType context, IEnumerable<TValue> valueList)
        {
            // A list that LambdaHelper recognizes as a match list becomes a lambda slice built
            // from the whole list. The flag passed here is false, while lambda values pass true.
            if (LambdaHelper.IsMatchList(valueList))
            {
                return Slice.CreateLambda(false, ValueProxy<TValue>.Proxy.CreateValueFromList(valueList));
            }
            // Any other list becomes a slice over its items as given.
            return Slice.Create(valueList);
        }

        public ISlice<TValue> Visit(UnusedType context, byte[] value)
        {
            return null;
        }

        public ISlice<TValue> Visit(UnusedType context, decimal value)
        {
            // Truncates toward zero in the same way as the double overload.
            return Slice.Create<TValue>((int)value);
        }

        public ISlice<TValue> Visit(UnusedType context, CalcValueError value)
        {
            return null;
        }

        public ISlice<TValue> Visit(UnusedType context, IReference value)
        {
            return null;
        }
        public ISlice<TValue> Visit(UnusedType context, RuntimeLambda<TValue> value)
        {
            return Slice.CreateLambda(true, RuntimeValueProxy<TValue>.Proxy.CreateValue(value));
        }

        public ISlice<TValue> VisitReflected(UnusedType context, TValue value)
        {
            // A value reached through reflection is dispatched again, so it converts according to
            // its actual runtime kind.
            return RuntimeValueProxy<TValue>.Accept(context, value, this);
        }
    }
}
