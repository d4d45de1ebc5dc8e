/*
 * Compares two encoded values for exact equality by double dispatch. The proxy first decodes one
 * value and calls the matching Visit here, passing the other encoded value as context. That Visit
 * then decodes the other value through a second visitor specialised for the first value's kind,
 * which overrides only the matching overload, so values of different kinds never compare equal.
 * Enhanced, app-defined and list values pass this outer visitor along with their payload, so their
 * contained values are compared by recursing through the same exact comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Values.Proxy.Implementation
{
    public class ExactEqualityVisitor<TValue> : IValueVisitor<TValue, TValue, bool>
    {
        #region Constructors

        /// <summary>
        /// Builds one inner visitor per value kind. The inner visitors have no fields, so one
        /// instance of each serves every comparison made through this visitor.
        /// </summary>
        public ExactEqualityVisitor()
        {
            _specialTypeEqualityVisitor = new SpecialTypeEqualityVisitor();
            _doubleEqualityVisitor = new DoubleEqualityVisitor();
            _intEqualityVisitor = new IntEqualityVisitor();
            _stringEqualityVisitor = new StringEqualityVisitor();
            _boolEqualityVisitor = new BoolEqualityVisitor();
            _guidEqualityVisitor = new GuidEqualityVisitor();
            _dateTimeEqualityVisitor = new DateTimeEqualityVisitor();
            _enhancedValueEqualityVisitor = new EnhancedValueEqualityVisitor();
            _appDefinedValueEqualityVisitor = new AppDefinedValueEqualityVisitor();
            _listValueEqualityVisitor = new ListValueEqualityVisitor();
            _byteArrayEqualityVisitor = new ByteArrayEqualityVisitor();
            _decimalEqualityVisitor = new DecimalEqualityVisitor();
        }

        #endregion

        #region IValueVisitor<TValue,TValue,bool> Members

        public virtual bool VisitSpecial(TValue otherValue, VariantTypeNum specialType)
        {
            // Only another special value of the same VariantTypeNum matches, so Unset equals Unset
            // but Unset never equals Empty.
            return ValueProxy<TValue>.Accept(specialType, otherValue, _specialTypeEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, double value)
        {
            // Values are compared with ==, so a double never equals an int of the same magnitude,
            // and two NaN values compare unequal.
            return ValueProxy<TValue>.Accept(value, otherValue, _doubleEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, int value)
        {
            return ValueProxy<TValue>.Accept(value, otherValue, _intEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, string value)
        {
            return ValueProxy<TValue>.Accept(value, otherValue, _stringEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, bool value)
        {
            return ValueProxy<TValue>.Accept(value, otherValue, _boolEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, Guid value)
        {
            return ValueProxy<TValue>.Accept(value, otherValue, _guidEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, DateTime value)
        {
            // DateTime == compares ticks only, so two values with equal ticks but different Kind
            // are equal.
            return ValueProxy<TValue>.Accept(value, otherValue, _dateTimeEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, EnhancedValue<TValue> value)
        {
            // The KeyValuePair carries this visitor as Key so the inner comparer can compare the
            // pair's contained values under the same exact rules.
            return ValueProxy<TValue>.Accept(new KeyValuePair<IValueVisitor<TValue, TValue, bool>, EnhancedValue<TValue>>(this, value), otherValue, _enhancedValueEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, AppDefinedValue<TValue> value)
        {
            return ValueProxy<TValue>.Accept(new KeyValuePair<IValueVisitor<TValue, TValue, bool>, AppDefinedValue<TValue>>(this, value), otherValue, _appDefinedValueEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, IEnumerable<TValue> value)
        {
            // Lists are compared item by item, and the Key lets each pair of items recurse, so
            // lists and pairs nested inside a list are also compared exactly.
            return ValueProxy<TValue>.Accept(new KeyValuePair<IValueVisitor<TValue, TValue, bool>, IEnumerable<TValue>>(this, value), otherValue, _listValueEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, byte[] value)
        {
            return ValueProxy<TValue>.Accept(value, otherValue, _byteArrayEqualityVisitor);
        }

        public virtual bool Visit(TValue otherValue, decimal value)
        {
            return ValueProxy<TValue>.Accept(value, otherValue, _decimalEqualityVisitor);
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// These fields are protected, so a derived visitor can assign a different comparer for any
        /// single kind after the base constructor has run. Each field's first type argument is the
        /// context that the outer Visit passes in.
        /// </summary>
        protected IValueVisitor<VariantTypeNum, TValue, bool> _specialTypeEqualityVisitor;
        protected IValueVisitor<double, TValue, bool> _doubleEqualityVisitor;
        protected IValueVisitor<int, TValue, bool> _intEqualityVisitor;
        protected IValueVisitor<string, TValue, bool> _stringEqualityVisitor;
        protected IValueVisitor<bool, TValue, bool> _boolEqualityVisitor;
        protected IValueVisitor<Guid, TValue, bool> _guidEqualityVisitor;
        protected IValueVisitor<DateTime, TValue, bool> _dateTimeEqualityVisitor;
        protected IValueVisitor<KeyValuePair<IValueVisitor<TValue, TValue, bool>, EnhancedValue<TValue>>, TValue, bool> _enhancedValueEqualityVisitor;
        protected IValueVisitor<KeyValuePair<IValueVisitor<TValue, TValue, bool>, AppDefinedValue<TValue>>, TValue, bool> _appDefinedValueEqualityVisitor;
        protected IValueVisitor<KeyValuePair<IValueVisitor<TValue, TValue, bool>, IEnumerable<TValue>>, TValue, bool> _listValueEqualityVisitor;
        protected IValueVisitor<byte[], TValue, bool> _byteArrayEqualityVisitor;
        protected IValueVisitor<decimal, TValue, bool> _decimalEqualityVisitor;

        #endregion

        #region Equality Visitors

        private class SpecialTypeEqualityVisitor : EqualityVisitorBase<VariantTypeNum, TValue>
        {
            public override bool VisitSpecial(VariantTypeNum firstValue, VariantTypeNum value)
            {
                return firstValue == value;
            }
        }

        private class DoubleEqualityVisitor : EqualityVisitorBase<double, TValue>
        {
            public override bool Visit(double firstValue, double value)
            {
                return firstValue == value;
            }
        }

        private class IntEqualityVisitor : EqualityVisitorBase<int, TValue>
        {
            public override bool Visit(int firstValue, int value)
            {
                return firstValue == value;
            }
        }

        private class StringEqualityVisitor : EqualityVisitorBase<string, TValue>
        {
            public override bool Visit(string firstValue, string value)
            {
                // string == is ordinal and case-sensitive, and two null strings compare equal.
                return firstValue == value;
            }
        }

        private class BoolEqualityVisitor : EqualityVisitorBase<bool, TValue>
        {
            public override bool Visit(bool firstValue, bool value)
            {
                return firstValue == value;
            }
        }

        private class GuidEqualityVisitor : EqualityVisitorBase<Guid, TValue>
        {
            public override bool Visit(Guid firstValue, Guid value)
            {
                return firstValue == value;
            }
        }

        private class DateTimeEqualityVisitor : EqualityVisitorBase<DateTime, TValue>
        {
            public override bool Visit(DateTime firstValue, DateTime value)
            {
                return firstValue == value;
            }
        }

        private class EnhancedValueEqualityVisitor : EqualityVisitorBase<KeyValuePair<IValueVisitor<TValue, TValue, bool>, EnhancedValue<TValue>>, TValue>
        {
            /// <summary>
            /// Both the wrapped value and the extra data must match, each compared by recursing
            /// through the outer visitor held in Key. The check stops at the first mismatch.
            /// </summary>
            public override bool Visit(KeyValuePair<IValueVisitor<TValue, TValue, bool>, EnhancedValue<TValue>> firstValue, EnhancedValue<TValue> value)
            {
                // Compare the contained types.
                if (!ValueProxy<TValue>.Accept(value.Value, firstValue.Value.Value, firstValue.Key))
                    return false;

                // Compare the attached value.
                if (!ValueProxy<TValue>.Accept(value.ExtraData, firstValue.Value.ExtraData, firstValue.Key))
                    return false;

                return true;
            }
        }

        private class AppDefinedValueEqualityVisitor : EqualityVisitorBase<KeyValuePair<IValueVisitor<TValue, TValue, bool>, AppDefinedValue<TValue>>, TValue>
        {
            public override bool Visit(KeyValuePair<IValueVisitor<TValue, TValue, bool>, AppDefinedValue<TValue>> firstValue, AppDefinedValue<TValue> value)
            {
                // Check the app type.
                var appTypeNum = firstValue.Value.AppTypeNum;
                // The app type numbers are compared first, so values of type 3 and type 4 differ
                // even when their payloads are identical.
                if (appTypeNum != value.AppTypeNum)
                    return false;

                // Compare the contained types.
                return ValueProxy<TValue>.Accept(value.Value, firstValue.Value.Value, firstValue.Key);
            }
        }

        private class ListValueEqualityVisitor : EqualityVisitorBase<KeyValuePair<IValueVisitor<TValue, TValue, bool>, IEnumerable<TValue>>, TValue>
        {
            public override bool Visit(KeyValuePair<IValueVisitor<TValue, TValue, bool>, IEnumerable<TValue>> firstValue, IEnumerable<TValue> value)
            {
                // SequenceEqual here takes a lambda. Each pair of items is compared by dispatching
                // one item through the outer exact visitor, with the other item as context.
                return firstValue.Value.SequenceEqual(value, (v1, v2) => ValueProxy<TValue>.Accept(v2, v1, firstValue.Key));
            }
        }

        private class ByteArrayEqualityVisitor : EqualityVisitorBase<byte[], TValue>
        {
            public override bool Visit(byte[] firstValue, byte[] value)
            {
                // The reference check covers the same array and two nulls. Otherwise both arrays
                // must be non-null with the same bytes in order, so {1,2} equals a separate {1,2},
                // but null never equals an empty array.
                return ReferenceEquals(firstValue, value) || (firstValue != null && value != null && firstValue.SequenceEqual(value));
            }
        }

        private class DecimalEqualityVisitor : EqualityVisitorBase<decimal, TValue>
        {
            public override bool Visit(decimal firstValue, decimal value)
            {
                // Decimal == compares numeric value, so 1.0m equals 1.00m despite their different
                // scales.
                return firstValue == value;
            }
        }

        #endregion
    }
}
