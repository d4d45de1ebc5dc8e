/*
 * Builds CalcValue instances from plain .NET values, handing out shared cached objects for the
 * commonest constants instead of constructing new ones. CalcValueCreator covers typed values and
 * lists and returns its own static instances for false, true, integer zero and double zero.
 * CalcValueCreatorTraits returns static instances for the empty string, Empty, Sentinal, Unset and
 * the same four constants. The creator's constants and the traits' constants are separate objects,
 * so a reference comparison tells them apart, while the proxy's IsEqualTo, which compares inner
 * values, treats them as equal.
 */
namespace Sollavo.Core.Values.Proxy.Implementation.CalcValue
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalcValue = Sollavo.Core.Values.Proxy.CalcValue;

    public class CalcValueCreator : ValueCreatorBase<CalcValue, CalcValueCreatorTraits>, IValueCreator<CalcValue>
    {
        /// <summary>
        /// These four instances are shared by every caller, so the bool and zero paths return the
        /// same object on each call.
        /// </summary>
        public static readonly CalcValue FalseValue = CalcValue.ConstructCalcValue(false);
        public static readonly CalcValue TrueValue = CalcValue.ConstructCalcValue(true);
        public static readonly CalcValue DoubleZeroValue = CalcValue.ConstructCalcValue(0.0);
        public static readonly CalcValue IntZeroValue = CalcValue.ConstructCalcValue(0);

        public CalcValue CreateValue(double value)
        {
            // Zero reuses the cached instance. Since -0.0 != 0.0 is false, negative zero also
            // returns DoubleZeroValue, which holds positive 0.0. NaN is not equal to zero, so it
            // gets a new instance.
            return value != 0.0 ? CalcValue.ConstructCalcValue(value) : DoubleZeroValue;
        }

        public CalcValue CreateValue(int value)
        {
            // Only an exact 0 hits the cache; every other int builds a new value.
            return value != default(int) ? CalcValue.ConstructCalcValue(value) : IntZeroValue;
        }

        public CalcValue CreateValue(bool value)
        {
            return value ? TrueValue : FalseValue;
        }

        public CalcValue CreateValue(string value)
        {
            return CalcValue.ConstructCalcValue(value);
        }

        public CalcValue CreateValue(Guid value)
        {
            return CalcValue.ConstructCalcValue(value);
        }

        public CalcValue CreateValue(DateTime value)
        {
            return CalcValue.ConstructCalcValue(value);
        }

        public CalcValue CreateValue(decimal value)
        {
            return CalcValue.ConstructCalcValue(value);
        }

        public CalcValue CreateValue(byte[] value)
        {
            return CalcValue.ConstructCalcValue(value);
        }

        public CalcValue CreateValue(EnhancedValue<CalcValue> pair)
        {
            return CalcValue.ConstructCalcValue(pair);
        }

        public CalcValue CreateValue(AppDefinedValue<CalcValue> value)
        {
            return CalcValue.ConstructCalcValue(value);
        }

        public CalcValue CreateValueFromList(IEnumerable<CalcValue> list)
        {
            // ToArray copies the sequence at call time, so later additions to or removals from the
            // source do not reach the value. A null list throws ArgumentNullException.
            return CalcValue.ConstructCalcValue(list.ToArray());
        }
    }

    /// <summary>
    /// Each method returns one static instance, so every call yields the same object and nothing is
    /// allocated per call.
    /// </summary>
    public class CalcValueCreatorTraits : IValueCreatorTraits<CalcValue>
    {
        public static readonly CalcValue EmptyStringCalcValue = CalcValue.ConstructCalcValue(string.Empty);
        /// <summary>
        /// The special markers wrap VariantType values, which OpenCalcValueProxy recognises by
        /// TypeNum as Empty, Sentinal or Unset.
        /// </summary>
        public static readonly CalcValue EmptyCalcValue = CalcValue.ConstructCalcValue(VariantType.Empty);
        public static readonly CalcValue SentinalCalcValue = CalcValue.ConstructCalcValue(VariantType.Sentinal);
        public static readonly CalcValue UnsetCalcValue = CalcValue.ConstructCalcValue(VariantType.Unset);

        public static readonly CalcValue TrueCalcValue = CalcValue.ConstructCalcValue(true);
        public static readonly CalcValue FalseCalcValue = CalcValue.ConstructCalcValue(false);
        public static readonly CalcValue IntegerZeroCalcValue = CalcValue.ConstructCalcValue(0);
        public static readonly CalcValue DoubleZeroCalcValue = CalcValue.ConstructCalcValue(0.0);

        public CalcValue CreateEmptyString() { return EmptyStringCalcValue; }
        public CalcValue CreateEmptyValue() { return EmptyCalcValue; }
        public CalcValue CreateUnsetValue() { return UnsetCalcValue; }
        public CalcValue CreateSentinalValue() { return SentinalCalcValue; }

        public CalcValue CreateTrueValue() { return TrueCalcValue; }
        public CalcValue CreateFalseValue() { return FalseCalcValue; }
        public CalcValue CreateIntegerZeroValue() { return IntegerZeroCalcValue; }
        public CalcValue CreateDoubleZeroValue() { return DoubleZeroCalcValue; }
    }
}
