/*
 * Carries either a single comparison value or an inclusive long range, plus an optional message
 * that IsNotOneOf also uses as display text. It is a struct, so copies are independent, and a
 * default instance has null _name and ErrorMessage.
 */
using System;

namespace FenteDor.Forms.Core.DataValidation {
    public struct ValidatorParameter {

        private string _name;

        internal object Value;
        internal long RangeLowerBound;
        internal long RangeUpperBound;
        internal string ErrorMessage;

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Overloads are chosen by argument types: ("p1", "000000000", "00-0000000") binds to this
        /// value form with a message, while ("r1", 0, 0) binds to the range form, since an int does
        /// not convert to string.
        /// </summary>
        public ValidatorParameter(string name, object value) {
            _name = name;
            Value = value;
            RangeLowerBound = 0;
            RangeUpperBound = 0;
            ErrorMessage = String.Empty;
        }

        public ValidatorParameter(string name, object value, string errorMessage) {
            _name = name;
            Value = value;
            RangeLowerBound = 0;
            RangeUpperBound = 0;
            ErrorMessage = errorMessage;
        }

        public ValidatorParameter(string name, long rangeLowerBound, long rangeUpperBound) {
            _name = name;
            Value = null;
            RangeLowerBound = rangeLowerBound;
            RangeUpperBound = rangeUpperBound;
            ErrorMessage = String.Empty;
        }

        public ValidatorParameter(string name, long rangeLowerBound, long rangeUpperBound, string errorMessage) {
            _name = name;
            Value = null;
            RangeLowerBound = rangeLowerBound;
            RangeUpperBound = rangeUpperBound;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// A null Value gives default(T). Otherwise the cast unboxes, which needs the exact type:
        /// HasLength's ValidatorParameter("p1", 9) holds a boxed int, so GetValue&lt;int&gt;
        /// returns 9, while GetValue&lt;long&gt; would throw InvalidCastException.
        /// </summary>
        public T GetValue<T>() {
            if (Value == null) {
                return default(T);
            }
            return (T)Value;
        }
    }
}
