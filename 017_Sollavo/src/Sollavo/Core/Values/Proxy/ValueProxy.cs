/*
 * Gives each value representation TValue one static entry point. The static constructor resolves a
 * single IValueProxy from ValueProxyRegistry, and every Create, ActualValue and Accept call
 * forwards to it. The class also holds shared marker instances (empty, unset, sentinal, true,
 * false and the zeros), which stay default(TValue) until their internal Init methods assign them.
 * The Is* checks test for those exact instances. The nullable helpers translate between .NET null
 * and the empty marker.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy.Implementation.CalcValue;
using Sollavo.Core.Values.Proxy.Implementation.String;

namespace Sollavo.Core.Values.Proxy
{
    public static class ValueProxy<TValue>
    {
        /// <summary>
        /// Runs once per closed TValue before first use. If the registry has no proxy for TValue,
        /// its KeyNotFoundException surfaces wrapped in a TypeInitializationException.
        /// </summary>
        static ValueProxy()
        {
            Proxy = ValueProxyRegistry.GetProxy<TValue>();
        }

        /// <summary>
        /// The public setter allows the proxy to be replaced later. Every forwarding method reads
        /// this property on each call, so a replacement takes effect at once.
        /// </summary>
        public static IValueProxy<TValue> Proxy { get; set; }

        /// <summary>
        /// Assigned only through InitEmptyString; until then it holds default(TValue), which is
        /// null for a reference type.
        /// </summary>
        public static TValue EmptyString { get; private set; }
        public static TValue EmptyValue { get; private set; }
        public static TValue UnsetValue { get; private set; }
        public static TValue SentinalValue { get; private set; }
        public static TValue True { get; private set; }
        public static TValue False { get; private set; }
        public static TValue DoubleZero { get; private set; }
        public static TValue IntegerZero { get; private set; }


        public static T ActualValue<T>(TValue value)
        {
            return Proxy.ActualValue<T>(value);
        }

        public static TValue CreateFromList(IEnumerable<TValue> values)
        {
            return Proxy.CreateValueFromList(values);
        }


        public static TValue Create(int value)
        {
            return Proxy.CreateValue(value);
        }

        public static TValue Create(bool value)
        {
            return Proxy.CreateValue(value);
        }

        public static TValue Create(double value)
        {
            return Proxy.CreateValue(value);
        }

        public static TValue Create(decimal value)
        {
            return Proxy.CreateValue(value);
        }

        public static TValue Create(string value)
        {
            return Proxy.CreateValue(value);
        }

        public static TValue Create(DateTime value)
        {
            return Proxy.CreateValue(value);
        }

        public static TValue Create(byte[] value)
        {
            return Proxy.CreateValue(value);
        }

        /// <summary>
        /// A null string becomes the shared EmptyValue marker rather than a string value.
        /// ActualNullableString handles the reverse direction.
        /// </summary>
        public static TValue CreateNullable(string value)
        {
            if (value == null)
                return EmptyValue;

            return Proxy.CreateValue(value);
        }

        /// <summary>
        /// Same rule for integers: null gives EmptyValue, and otherwise the unwrapped int goes to
        /// CreateValue.
        /// </summary>
        public static TValue CreateNullable(int? value)
        {
            if (value == null)
                return EmptyValue;

            return Proxy.CreateValue(value.Value);
        }

        public static string ActualNullableString(TValue value)
        {
            // Emptiness is judged by the proxy's own IsEmpty, not by the identity check further
            // down. An empty value yields null, and anything else is read as a string.
            return Proxy.IsEmpty(value) ? null : Proxy.ActualValue<string>(value);
        }

        public static int? ActualNullableInteger(TValue value)
        {
            return Proxy.IsEmpty(value) ? null : (int?) Proxy.ActualValue<int>(value);
        }

        public static TValue Create(Guid value)
        {
            return Proxy.CreateValue(value);
        }

        public static TValue Create(EnhancedValue<TValue> value)
        {
            return Proxy.CreateValue(value);
        }

        /// <summary>
        /// Wraps the value and its metadata in one EnhancedValue before handing it to the proxy.
        /// CreateFromObject refuses this kind, so it must be built here or through
        /// Create(EnhancedValue).
        /// </summary>
        public static TValue CreateEnhancedValue(TValue value, TValue metadata)
        {
            return Proxy.CreateValue(new EnhancedValue<TValue>(value, metadata));
        }

        public static TValue Create(AppDefinedValue<TValue> value)
        {
            return Proxy.CreateValue(value);
        }

        public static TValue CreateAppDefinedValue(int appTypeNum, TValue value)
        {
            return Proxy.CreateValue(new AppDefinedValue<TValue>(appTypeNum, value));
        }

        public static TResult Accept<TContext, TResult>(
                           TContext context, TValue value, IValueVisitor<TContext, TValue, TResult> visitor)
        {
            return Proxy.Accept(context, value, visitor);
        }


        /// <summary>
        /// Each Init method simply overwrites its property, so a later call replaces the marker,
        /// and the Is* checks then compare against the new instance.
        /// </summary>
        internal static void InitEmptyString(TValue value)
        {
            EmptyString = value;
        }

        internal static void InitEmptyValue(TValue value)
        {
            EmptyValue = value;
        }

        internal static void InitUnsetValue(TValue value)
        {
            UnsetValue = value;
        }

        internal static void InitSentinalValue(TValue value)
        {
            SentinalValue = value;
        }

        internal static void InitTrue(TValue value)
        {
            True = value;
        }

        internal static void InitFalse(TValue value)
        {
            False = value;
        }
        internal static void InitDoubleZero(TValue value)
        {
            DoubleZero = value;
        }

        internal static void InitIntegerZero(TValue value)
        {
            IntegerZero = value;
        }


        /// <summary>
        /// ReferenceEquals matches only the exact instance stored by InitUnsetValue, so a separate
        /// value that merely looks unset counts as set.
        /// </summary>
        public static bool IsSet(TValue value)
        {
            return !ReferenceEquals(value, UnsetValue);
        }

        public static bool IsUnset(TValue value)
        {
            return ReferenceEquals(value, UnsetValue);
        }

        public static bool IsEmpty(TValue value)
        {
            return ReferenceEquals(value, EmptyValue);
        }

        public static bool IsSentinal(TValue value)
        {
            return ReferenceEquals(value, SentinalValue);
        }
    }
}
