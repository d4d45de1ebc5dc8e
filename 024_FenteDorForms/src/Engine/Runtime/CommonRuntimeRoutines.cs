using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;

namespace FenteDor.Forms.Engine.Runtime
{
    /// <summary>
    /// Contains a set of routines that will be available to the vcalc
    /// server when server-side routequest is enabled.
    /// </summary>
    /// <remarks>
    /// These functions are considered 'native', and will be dispatched
    /// using the standard machinery.
    /// </remarks>
    internal static class CommonRuntimeRoutines
    {
        /// <summary>
        /// The internal lookup table associating method names with runtime
        /// call indices.
        /// </summary>
        private static FunctionTable _lookupTable;

        /// <summary>
        /// The table is built once per AppDomain, from the UelMethodInfo attributes on this type,
        /// before any routine can be dispatched by index.
        /// </summary>
        static CommonRuntimeRoutines()
        {
            _lookupTable = new FunctionTable();
            _lookupTable.AddAllFromType(0, typeof(CommonRuntimeRoutines));
        } // constructor

        /// <summary>
        /// Resolves a runtime call to the mediators once the runtime index is identified
        /// </summary>
        /// <param name="callIndex"></param>
        /// <param name="eng"></param>
        /// <param name="dataResolver"></param>
        /// <param name="calcContext"></param>
        internal static void ResolveRunTimeCall(int callIndex, ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext)
        {
            // An index with no registered function does nothing: no value is pushed and no error
            // is raised.
            Function fn = _lookupTable[callIndex];
            if (fn != null)
                fn.Call(eng, dataResolver, calcContext);
        }

        /// <summary>
        /// Normalize the arguments passed based on the supported types
        /// </summary>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        internal static void NormalizeNumericTypes(ref CalculationDataValue val1, ref CalculationDataValue val2)
        {
            // When both values already share a type they are left exactly as they are, so the
            // caller's switch can use that type's field.
            if (val1.ValueType == val2.ValueType)
                return;

            val1.DoubleValue = ((IConvertible)val1).ToDouble(null);
            val2.DoubleValue = ((IConvertible)val2).ToDouble(null);
            val1.ValueType = TypeCode.Double;
            val2.ValueType = TypeCode.Double;
        }

        #region Native API Functions
        /// <summary>
        /// Returns the absolute value for a number
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
             "ABS",
            19,
            UelStackDataTypes.Numeric)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.PassByValue)]
        private static void AbsoluteValue(ICalculationEngine eng)
        {
            // Arguments come off the engine stack, and the result is pushed back in its own type:
            // Int32 stays Int32 and Decimal stays Decimal.
            CalculationDataValue c1 = eng.PopValue();
            switch (c1.ValueType)
            {
                case TypeCode.Double:
                    eng.PushDouble(Math.Abs(c1.DoubleValue));
                    break;
                case TypeCode.Int32:
                    eng.PushInt32(Math.Abs(c1.IntegerValue));
                    break;
                case TypeCode.Decimal:
                    eng.PushDecimal(Math.Abs(c1.DecimalValue));
                    break;
                default:
                    throw new ArgumentException("AbsoluteValue:  argument not a numeric type.");
            }
        } // end AbsoluteValue

        /// <summary>
        /// Returns the average of various numeric values given to it
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.VariableNumber)]
        [UelMethodInfo(
             "AVG",
             5,
             UelStackDataTypes.Double,
             UsesVariableParameters = true)]
        private static void Average(ICalculationEngine eng)
        {
            // For variable-argument routines the argument count is on top of the stack, above the
            // arguments themselves.
            int nParams = eng.PopInt32();
            double sum = 0;
            // Every declared argument is popped, so the stack stays balanced even though order
            // does not matter for a sum.
            for (int i = 1; i <= nParams; i++)
            {
                CalculationDataValue cav = eng.PopValue();
                switch (cav.ValueType)
                {
                    case TypeCode.Decimal:
                        // A Decimal is widened to Double and then handled by the Double case.
                        cav.DoubleValue = Convert.ToDouble(cav.DecimalValue, CultureInfo.InvariantCulture);
                        cav.ValueType = TypeCode.Double;
                        goto case TypeCode.Double;
                    case TypeCode.Double:
                        sum += cav.DoubleValue;
                        break;
                    case TypeCode.Int32:
                        sum += cav.IntegerValue;
                        break;
                    default:
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Average:  Argument [{0}] not numeric type.", cav.ValueType));
                } // end switch
            }   // end for
            // Zero arguments gives 0/0, which is NaN in double arithmetic. Example: 2, 3.5 and 4
            // average to 9.5/3, about 3.1667.
            eng.PushDouble(sum / nParams);
        } // end Average

        /// <summary>
        /// Performs a sub string function based on the given inputs
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            2,
            UelStackDataTypes.Integer,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
             "SKIP",
             20,
             UelStackDataTypes.String)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        private static void DeleteSubString(ICalculationEngine eng)
        {
            // Parameters are popped in reverse order, so the count (parameter 2) comes off before
            // the string.
            int nStart = eng.PopInt32();
            string s = eng.PopString();
            // A skip count at or beyond the length yields an empty string instead of an
            // out-of-range exception. Example: "ABCDE" with 2 gives "CDE"; with 9 it gives "".
            if (nStart >= s.Length)
                eng.PushString(string.Empty);
            else
                eng.PushString(s.Remove(0, nStart));
        } // end DeleteSubString();

        /// <summary>
        /// Returns the natural logarithm for a given number
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
             "EXP",
             10,
             UelStackDataTypes.Double)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.PassByValue)]
        private static void Exponentiate(ICalculationEngine eng)
        {
            CalculationDataValue nVar = eng.PopValue();
            switch (nVar.ValueType)
            {
                case TypeCode.Decimal:
                    nVar.DoubleValue = Convert.ToDouble(nVar.DecimalValue, CultureInfo.InvariantCulture);
                    nVar.ValueType = TypeCode.Double;
                    goto case TypeCode.Double;
                case TypeCode.Double:
                    // This returns e raised to the argument, for example 1 gives about 2.71828.
                    eng.PushDouble(Math.Exp(nVar.DoubleValue));
                    break;
                case TypeCode.Int32:
                    eng.PushDouble(Math.Exp(nVar.IntegerValue));
                    break;
                default:
                    throw new ArgumentException("Exponentiate:  Argument not numeric type.");
            } // end switch            
        } // end Exponentiate

        /// <summary>
        /// Left  padding with the specified string value
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            2,
            UelStackDataTypes.Integer,
            UelParameterAttributes.PassByValue)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
             "LPAD",
             27,
             UelStackDataTypes.String)]
        private static void LeftPad(ICalculationEngine eng)
        {
            // The width is parameter 2, so it is popped first.
            int i = eng.PopInt32();
            string s = eng.PopString();
            // PadLeft never shortens the string: "ABC" with 5 gives "  ABC", and with 2 it stays
            // "ABC".
            eng.PushString(s.PadLeft(i));
        } // end LeftPad 

        /// <summary>
        /// Returns the maximum of the number of numbers
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.VariableNumber)]
        [UelMethodInfo(
             "MAX",
            1,
            UelStackDataTypes.Numeric,
            UsesVariableParameters = true)]
        private static void Maximum(ICalculationEngine eng)
        {
            int nParams = eng.PopInt32();
            // With no arguments the result is Int32 0.
            if (nParams == 0)
            {
                eng.PushInt32(0);
                return;
            }
            else if (nParams == 1)
                return;
            CalculationDataValue max = eng.PopValue();
            for (int i = 2; i <= nParams; i++)
            {
				CalculationDataValue cav = eng.PopValue();
				// Both operands are brought to a common form before the comparison, and
				// max.ValueType then decides which field is compared.
				NormalizeNumericTypes(ref max, ref cav);
                switch (max.ValueType)
                {
                    case TypeCode.Decimal:
                        max.DecimalValue = Math.Max(max.DecimalValue, cav.DecimalValue);
                        break;
                    case TypeCode.Double:
                        max.DoubleValue = Math.Max(max.DoubleValue, cav.DoubleValue);
                        break;
                    case TypeCode.Int32:
                        max.IntegerValue = Math.Max(max.IntegerValue, cav.IntegerValue);
                        break;
                    default:
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Maximum:  Argument [{0}] not numeric type.", max.ValueType));
                } // end switch
            }   // end for
            // The running maximum keeps the type of the first value popped, which is the last
            // argument in the call.
            eng.PushValue(max);
        } // end Maximum
        /// <summary>
        /// Returns the minimum of the number of numbers
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
             "MIN",
            2,
            UelStackDataTypes.Numeric,
            UsesVariableParameters = true)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.VariableNumber)]
        private static void Minimum(ICalculationEngine eng)
        {
            int nParams = eng.PopInt32();
            // With no arguments the result is Int32 0.
            if (nParams == 0)
            {
                eng.PushInt32(0);
                return;
            }
            else if (nParams == 1)
                return;
            CalculationDataValue min = eng.PopValue();
            for (int i = 2; i <= nParams; i++)
            {
                CalculationDataValue cav = eng.PopValue();
				NormalizeNumericTypes(ref min, ref cav);
                switch (min.ValueType)
                {
                    case TypeCode.Decimal:
                        min.DecimalValue = Math.Min(min.DecimalValue, cav.DecimalValue);
                        break;
                    case TypeCode.Double:
                        min.DoubleValue = Math.Min(min.DoubleValue, cav.DoubleValue);
                        break;
                    case TypeCode.Int32:
                        min.IntegerValue = Math.Min(min.IntegerValue, cav.IntegerValue);
                        break;
                    default:
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Minimum:  Argument [{0}] not numeric type.", min.ValueType));
                } // end switch
            }   // end for
            // The running minimum keeps the type of the first value popped, which is the last
            // argument in the call.
            eng.PushValue(min);
        } // end Minimum
        /// <summary>
        /// Remove hyphens from a given string
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
             "NOHYPHEN",
            11,
            UelStackDataTypes.String)]
        private static void NoHyphen(ICalculationEngine eng)
        {
            string s = eng.PopString();
            // Only the ASCII hyphen-minus is removed. Example: "123-45-6789" gives "123456789".
            s = s.Replace("-", string.Empty);
            eng.PushString(s);
        } // end NoHyphen

        /// <summary>
        /// Remove punctuations from a given string
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
             "NOPUNCT",
             15,
             UelStackDataTypes.String)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        private static void NoPunctuation(ICalculationEngine eng)
        {
            string s = eng.PopString();
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                // Slashes are kept so that dates survive. Example: "01/02/2020, A.B" gives
                // "01/02/2020AB". Spaces are dropped as well.
                if (c == '/')
                    sb.Append(c);
                else if (char.IsLetterOrDigit(c))
                    sb.Append(c);
            } // end foreach
            eng.PushString(sb.ToString());
            return;
        } // end NoPunctuation

        /// <summary>
        /// Remove slashes from the given string
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
             "NOSLASH",
             17,
             UelStackDataTypes.String)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        private static void NoSlash(ICalculationEngine eng)
        {
            string s = eng.PopString();
            s = s.Replace("/", string.Empty);
            eng.PushString(s);
        } // end NoSlash;

        /// <summary>
        /// Removes spaces from a given string
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
             "NOSPACE",
             12,
             UelStackDataTypes.String)]
        private static void NoSpace(ICalculationEngine eng)
        {
            string s = eng.PopString();
            s = s.Replace(" ", string.Empty);
            eng.PushString(s);
        } // end NoSpace

        /// <summary>
        /// Raise a power to the passed number
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
             "POWER",
             6,
             UelStackDataTypes.Double)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.PassByValue)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.Integer,
            UelParameterAttributes.PassByValue)]
        private static void RaisePower(ICalculationEngine eng)
        {
            // The exponent is an Int32 and is popped before the base.
            int power = eng.PopInt32();

            CalculationDataValue nVar = eng.PopValue();

            switch (nVar.ValueType)
            {
                case TypeCode.Decimal:
                    nVar.DoubleValue = Convert.ToDouble(nVar.DecimalValue, CultureInfo.InvariantCulture);
                    nVar.ValueType = TypeCode.Double;
                    goto case TypeCode.Double;
                case TypeCode.Double:
                    // The result is always Double, even for an Int32 base. Example: 2 raised to 10
                    // gives 1024.0.
                    eng.PushDouble(Math.Pow(nVar.DoubleValue, power));
                    break;
                case TypeCode.Int32:
                    eng.PushDouble(Math.Pow(nVar.IntegerValue, power));
                    break;
                default:
                    throw new ArgumentException("RaisePower:  Argument not numeric type.");
            } // end switch            
        } // end RaisePower

        /// <summary>
        /// Right padd with the given string
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        [UelParameterInfo(
            2,
            UelStackDataTypes.Integer,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
            "PAD",
            21,
            UelStackDataTypes.String)]
        [UelMethodInfo(
             "RIGHTPAD",
             13,
             UelStackDataTypes.String)]
        private static void RightPad(ICalculationEngine eng)
        {
            // The target width is popped first. The result is always exactly that width: "ABC"
            // with 5 gives "ABC  ", and with 2 it gives "AB".
            int i = eng.PopInt32();
            string s = eng.PopString();
            // A negative width makes Substring throw ArgumentOutOfRangeException.
            if (i < s.Length)
                eng.PushString(s.Substring(0, i));
            else
                eng.PushString(s.PadRight(i));
        } // end RightPad

        // note that round on the client side of routequest is a bit different than the 
        // server and the full vu calc engine
        // this version for routequest and the client side test harness will round 
        // fractional parts >= .5, instead of > .5 (e.g .5 rounds up instead of down)

        /// <summary>
        /// Round off the given number
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
             "ROUND",
             4,
             UelStackDataTypes.Numeric)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.PassByValue)]
        private static void RoundOff(ICalculationEngine eng)
        {
            CalculationDataValue nVar = eng.PopValue();

            switch (nVar.ValueType)
            {
                case TypeCode.Decimal:
                    // Math.Round on a decimal with no mode argument rounds halves to even: 2.5m
                    // gives 2 and 3.5m gives 4.
                    eng.PushDecimal(Math.Round(nVar.DecimalValue, 0));
                    break;
                case TypeCode.Double:
                    double d1 = nVar.DoubleValue;
                    // The slightly-larger-than-half offset, followed by truncation toward zero,
                    // rounds halves away from zero. Examples: 2.5 gives 3, -2.5 gives -3, and 2.49
                    // gives 2. The (int) cast limits the result to the Int32 range.
                    if (d1 > 0)
                        d1 = (int)(d1 + 0.500009f);
                    else
                        d1 = (int)(d1 - 0.500009f);

                    // Zero takes the negative branch, and (int)(-0.500009) is 0, so zero stays 0.
                    eng.PushDouble(d1);
                    break;
                case TypeCode.Int32:
                    eng.PushInt32(nVar.IntegerValue); // this would round also, but is a NOOP really
                    break;
                default:
                    throw new ArgumentException("RoundOff:  Argument not numeric type.");
            } // end switch
            return;
        } // end RoundOff

        /// <summary>
        /// Returns the square for a given number
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
             "SQR",
             9,
             UelStackDataTypes.Numeric)]
        private static void Square(ICalculationEngine eng)
        {
            CalculationDataValue nVar = eng.PopValue();

            switch (nVar.ValueType)
            {
                case TypeCode.Decimal:
                    // Decimal multiplication throws OverflowException when the result is out of
                    // range.
                    eng.PushDecimal(nVar.DecimalValue * nVar.DecimalValue);
                    break;
                case TypeCode.Double:
                    eng.PushDouble(nVar.DoubleValue * nVar.DoubleValue);
                    break;
                case TypeCode.Int32:
                    // In the default unchecked context an Int32 square that is too large wraps.
                    // Example: 50000 squared does not fit in Int32.
                    eng.PushInt32(nVar.IntegerValue * nVar.IntegerValue);
                    break;
                default:
                    throw new ArgumentException("Square:  Argument not numeric type.");
            } // end switch            
        } // end Square

        /// <summary>
        /// Returns the square root of the given number
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
             "SQRT",
             8,
             UelStackDataTypes.Double)]
        private static void SquareRoot(ICalculationEngine eng)
        {
            CalculationDataValue nVar = eng.PopValue();

            switch (nVar.ValueType)
            {
                case TypeCode.Decimal:
                    nVar.DoubleValue = Convert.ToDouble(nVar.DecimalValue, CultureInfo.InvariantCulture);
                    goto case TypeCode.Double;
                case TypeCode.Double:
                    // A negative argument gives NaN.
                    eng.PushDouble(Math.Sqrt(nVar.DoubleValue));
                    break;
                case TypeCode.Int32:
                    eng.PushDouble(Math.Sqrt(nVar.IntegerValue));
                    break;
                default:
                    throw new ArgumentException("SquareRoot:  Argument not numeric type.");
            } // end switch
        } // end SquareRoot

        /// <summary>
        /// Convert string to Ascii code
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
             "STR2ASCII",
             18,
             UelStackDataTypes.String)]
        private static void Str2Ascii(ICalculationEngine eng)
        {
            string s = eng.PopString();
            // The text is upper-cased first, so "ab" and "AB" both give "6566".
            s = s.ToUpper(CultureInfo.InvariantCulture);
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                // Each character becomes its decimal character code with at least two digits;
                // codes of 100 or more take three. Convert.ToByte throws OverflowException for any
                // character above 255.
                sb.AppendFormat("{0:D2}", Convert.ToByte(c, CultureInfo.InvariantCulture));
            } // end foreach
            eng.PushString(sb.ToString());
        } // end Str2Ascii

        /// <summary>
        /// Returns truncated value of the given number
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
             "TRUNC",
             3,
             UelStackDataTypes.Integer)]
        private static void Truncate(ICalculationEngine eng)
        {
            CalculationDataValue nVar = eng.PopValue();

            switch (nVar.ValueType)
            {
                case TypeCode.Decimal:
                    // The casts truncate toward zero: -2.7 gives -2 and 2.9 gives 2.
                    eng.PushInt32((int)nVar.DecimalValue);
                    break;
                case TypeCode.Double:
                    eng.PushInt32((int)nVar.DoubleValue);
                    break;
                case TypeCode.Int32:
                    eng.PushInt32(nVar.IntegerValue);
                    break;
                default:
                    throw new ArgumentException("Truncate:  Argument not numeric type.");
            } // end switch
        } // end Truncate

        /// <summary>
        /// String match functionality
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
             "STRMATCH",
             22,
             UelStackDataTypes.Boolean,
             UsesVariableParameters = true)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.VariableNumber)]
        private static void StrMatch(ICalculationEngine eng)
        {
            // The first string popped is the last argument, and it is compared against all of the
            // others.
            int nParams = eng.PopInt32();
            string s1 = eng.PopString();
            bool b = false;
            // The loop keeps popping after a match, so that every argument leaves the stack. With
            // a single argument the result is false.
            for (int i = 2; i <= nParams; i++)
            {
                string s2 = eng.PopString();
                if (b == false)
                    b |= (string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0);
            } // end for
            eng.PushBool(b);
        } // end

        /// <summary>
        /// Converts a given date to it's num format.
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
            "NUMDATE",
            23,
            UelStackDataTypes.Integer)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        private static void NumDate(ICalculationEngine eng)
        {
            string s2 = eng.PopString().Trim();
            // Only exactly 10 characters after trimming, in MM/dd/yyyy form, are accepted. Any
            // other input, or any text that does not parse, gives 0.
            if (s2.Length == 10)
            {
                try
                {
                    DateTime dt = DateTime.ParseExact(s2, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                    // The count is in days from a base year of 1852, with one leap day for every
                    // four full years and integer division. Example: 01/01/1853 gives 0*365 + 0 +
                    // 1 = 1; 01/01/1857 gives 4*365 + 1 + 1 = 1462.
                    double dayOfYear = ((dt.Year - 1852 - 1) * 365) + ((dt.Year - 1852 - 1) / 4);
                    dayOfYear += dt.DayOfYear;
                    eng.PushInt32((int)dayOfYear);
                }
                catch (Exception)
                {
                    eng.PushInt32(0);
                }
            } // end if
            else
            {
                eng.PushInt32(0);
            } // end ELSE
        } // end NumDate

        /// <summary>
        /// Returns the current date in string format.
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
            "STRDATE",
            24,
            UelStackDataTypes.String)]
        private static void StrDate(ICalculationEngine eng)
        {
            // This uses the local date, always in invariant MM/dd/yyyy form, for example
            // "03/07/2021".
            string strDate = DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            eng.PushString(strDate);
        } // end StrDate
		
		/// <summary>
        /// Returns the UTC format of current date in string format.
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
            "UTCSTRDATE",
            34,
            UelStackDataTypes.String)]
        private static void UTCStrDate(ICalculationEngine eng)
        {
			string strDate;
            DateTime today = DateTime.Today;
            // This converts local midnight of today to UTC, so the date shown can be the day
            // before or after the local date, depending on the offset.
            strDate = today.ToUniversalTime().ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            eng.PushString(strDate);
        }

        /// <summary>
        /// Converts the given string to numeric data type
        /// </summary>
        /// <param name="eng"></param>
        [UelMethodInfo(
             "STR2NUM",
             25,
             UelStackDataTypes.Double)]
        [UelParameterInfo(
            1,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        private static void Str2Num(ICalculationEngine eng)
        {
            double dNum = 0;
            try
            {
                string s = eng.PopString();
                // Empty text, text in a bad format and values out of range all give 0.
                if (s.Length == 0)
                {
                    dNum = 0;
                }
                else
                {
                    // Parsing uses the invariant culture, so "." is the decimal separator and ","
                    // is accepted as a thousands separator: "1,500.25" gives 1500.25.
                    dNum = double.Parse(s, CultureInfo.InvariantCulture);
                }
            }
            catch (FormatException)
            {
                dNum = 0;
            }
            catch (OverflowException)
            {
                dNum = 0;
            }
            eng.PushDouble(dNum);
        } // end Str2Num
        
        /// <summary>
        /// Round the computed number to next level
        /// </summary>
        /// <param name="value"></param>
        /// <param name="digits"></param>
        /// <returns></returns>
        private static double Round45(double value, int digits)
        {
            // Halves are rounded away from zero at the given number of digits by working on the
            // magnitude and then restoring the sign. Example: 2.345 at 2 digits becomes
            // floor(234.5 + 0.5) = 235, giving 2.35; -2.345 gives -2.35.
            int Sign = Math.Sign(value);
            double pow = Math.Pow(10, digits);
            double x = Math.Floor(Math.Abs(value) * pow + 0.5);
            return Sign * x / pow;
        }

        /// <summary>
        /// Convert the given number into string, formatted to String
        /// </summary>
        /// <param name="eng"></param>
        [UelParameterInfo(
            1,
            UelStackDataTypes.Numeric,
            UelParameterAttributes.PassByValue)]
        [UelParameterInfo(
            2,
            UelStackDataTypes.String,
            UelParameterAttributes.PassByValue)]
        [UelMethodInfo(
            "NUM2STR",
            26,
            UelStackDataTypes.String)]
        private static void Num2Str(ICalculationEngine eng)
        {
            //if new string format ever added, update calcoriginalformatter.cs too
            string strFormat = eng.PopString();
            // The number is parameter 1, so it comes off after the format string.
            CalculationDataValue nVar = eng.PopValue();
            string str = "";
            double num = 0;
            switch (nVar.ValueType)
            {
                case TypeCode.Double:
                    num = nVar.DoubleValue;
                    break;
                case TypeCode.Decimal:
                    num = (double)nVar.DecimalValue;
                    break;
                case TypeCode.Int32:
                    num = nVar.IntegerValue;
                    break;
                default:
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Num2Str:  Argument [{0}] not numeric type.", nVar.ValueType));
            } // end switch
            // Zero always formats as an empty string, whatever the format.
            if (num == 0)
            {
                str = "";
            } // end if the value is zero just blank
            else if (strFormat.IndexOf("%") != -1)
            {
                // A format containing "%" scales by 100 and rounds halves to even, then pads with
                // zeros to the format's length. Example: 0.25 with "%%%%" gives "0025".
                double numTemp = Math.Round(num * 100, 0);
                str = numTemp.ToString(CultureInfo.InvariantCulture);
                str = str.PadLeft(strFormat.Length, '0');
            } // end if it's a percent format
            else if (strFormat.IndexOf("$") != -1)
            {
                // A format containing "$" rounds the magnitude to whole units and adds a trailing
                // sign character: a space for positive values and "-" for negative ones. Example:
                // -123.6 with "$$$$$$" gives "00124-".
                str = Math.Round(Math.Abs(num)).ToString(CultureInfo.InvariantCulture);
                if (num > 0)
                    str += " ";
                else
                    str += "-";
                str = str.PadLeft(strFormat.Length, '0');
            } // end if it's a dollar format
            else
            {
                // The number of characters after the first "." sets the decimal places. Example:
                // "000.00" gives 2 places, so 5.678 becomes "5.68" and is then padded to "005.68".
                int decimalIndex = strFormat.IndexOf(".");
                int decimalPlaces = 0;
                if (decimalIndex > -1)
                    decimalPlaces = (strFormat.Length - decimalIndex) - 1;
                // With no decimal places, Math.Round on a double rounds halves to even: 2.5 gives
                // 2.
                if (decimalPlaces == 0)
                    num = Math.Round(num);
                else
                    num = Round45(num, decimalPlaces); // specific type here as rounding can be an issue otherwise
                // F-format with the invariant culture always uses "." and no thousands separators.
                str = num.ToString(string.Format(CultureInfo.InvariantCulture, "F{0}", decimalPlaces), CultureInfo.InvariantCulture);
                // if the string contains a zero...sure use zeroes...else use the 9 style pad with nothing (space probably)
                if (strFormat.IndexOf("0") != -1)
                    str = str.PadLeft(strFormat.Length, '0');
                else if (strFormat.IndexOf("9") != -1)  // not really needed	
                    str = str.PadLeft(strFormat.Length, ' ');
            } // end else all else including #.# format types
            eng.PushString(str);
        } // end Num2Str
        #endregion

        #region Extended API Functions

        /// <summary>
        /// Returns true if any of the passed parameters
        /// have non-zero/non-null values.
        /// </summary>
        [UelParameterInfo(
            1,
            UelStackDataTypes.Any,
            UelParameterAttributes.VariableNumber)]
        [UelMethodInfo(
            "FILLED",
            28,
            UelStackDataTypes.Boolean,
            UsesVariableParameters = true)]
        public static void Filled(ICalculationEngine eng)
        {
            // Every argument must be filled for true; the first empty one makes the result false.
            // With no arguments the result is true.
            int nParams = eng.PopInt32();
            bool b = true;
            // All arguments are popped even after the result is known, to keep the stack balanced.
            for (int i = 0; i < nParams; i++)
            {
                CalculationDataValue cav = eng.PopValue();
                // Type codes not listed here leave the result unchanged.
                switch (cav.ValueType)
                {
                    case TypeCode.Boolean:
                        b = b && (cav.BoolValue);
                        break;
                    case TypeCode.Decimal:
                        b = b && (cav.DecimalValue != 0.0m);
                        break;
                    case TypeCode.Double:
                        b = b && (cav.DoubleValue != 0.0);
                        break;
                    case TypeCode.Int32:
                        b = b && (cav.IntegerValue != 0);
                        break;
                    case TypeCode.String:
                        // Trailing spaces and slashes do not count, so a blank date mask such as "
                        // /  /    " reads as not filled.
                        b = b && (cav.StringValue.TrimEnd(new char[] { ' ', '/' }).Length != 0);
                        break;
                    case TypeCode.DateTime:
		                //The check for Minimum date time value has been moved to 
		                //the runtime environment from the FILLED function. The FILLED function
		                //will just check if the value is not EMPTY, All the checks for Empty will be
		                //done in context MGVUROUTER.

                        b = b && (cav.DateTimeValue != DateTime.MinValue);
                        break;
                }
            }
            eng.PushBool(b);
        }

        /// <summary>
        /// Gets the current time.
        /// </summary>
        [UelMethodInfo("CURRENTTIMESTAMP", 29, UelStackDataTypes.String)]
        public static void CurrentTime(ICalculationEngine eng)
        {
            // This is local time in 24-hour form, for example "14:05:09".
            string str = DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            eng.PushString(str);
        }

        /// <summary>
        /// Gets the UTC format of current time.
        /// </summary>
        [UelMethodInfo("UTCTIMESTAMP", 33, UelStackDataTypes.String)]
        public static void UTCCurrentTime(ICalculationEngine eng)
        {
			string str;
            DateTime now = DateTime.Now;
            // The local time is converted to UTC before formatting.
            str = now.ToUniversalTime().ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            eng.PushString(str);
        }

        /// <summary>
        /// Formats the given date in a user specified format.
        /// </summary>
        [UelMethodInfo("FORMATDATE", 30, UelStackDataTypes.String)]
        [UelParameterInfo(1, UelStackDataTypes.String, UelParameterAttributes.PassByValue)]
        [UelParameterInfo(2, UelStackDataTypes.String, UelParameterAttributes.PassByValue)]
        public static void FormatDate(ICalculationEngine eng)
        {
            string value = string.Empty;
            // The source date is parameter 2, so it is popped before the format.
            string sourceDate = eng.PopString();
            string format = eng.PopString();

            // Upper-case Y and D are mapped to the lower-case .NET year and day specifiers. M is
            // left alone, because MM means month and mm means minutes.
            format = format.Replace('Y', 'y');
            format = format.Replace('D', 'd');

            try
            {
                // A value without a leading "@" must be MM/dd/yyyy text; an empty value gives an
                // empty result.
                if (!sourceDate.StartsWith("@"))
                {
                    if (!string.IsNullOrEmpty(sourceDate))
                    {
                        DateTime date = DateTime.ParseExact(sourceDate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                        // ToString(format) with no culture uses the current culture for month and
                        // day names.
                        value = date.ToString(format);
                    }
                }
                else
                {
					// Slashes are stripped before the comparison, so only the "@TODAY" keyword is
					// recognised. Any other "@" value gives an empty result.
					sourceDate = sourceDate.ToUpperInvariant().Replace("/", string.Empty);
                    if (string.Compare(sourceDate, "@TODAY", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        value = DateTime.Now.ToString(format);
                    }
                }
            }
            catch (FormatException)
            {
            }

            // A source or format that fails to parse gives an empty string rather than an error.
            eng.PushString(value);
        }

        /// <summary>
        /// Transfers the value of one entry to another.
        /// </summary>
        [UelMethodInfo("TRENTRY", 31, UelStackDataTypes.Boolean, UsesVariableParameters = false)]
        [UelParameterInfo(1, UelStackDataTypes.Any, UelParameterAttributes.PassByAddress)]	//! This should really be a named entry but GVU will not preserve indices so...
        [UelParameterInfo(2, UelStackDataTypes.Any, UelParameterAttributes.PassByAddress)]
        public static void TransferEntry(ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext)
        {
            // The mediator setting decides whether a missing target form is always loaded, or only
            // loaded when there is a non-empty value to copy.
            if (dataResolver.Binder.Mediator.TransferEntryAutoLoadsForms)
            {
                AutoLoadTransferEntry(eng, dataResolver, calcContext);
            }
            else
            {
                NoAutoLoadTransferEntry(eng, dataResolver, calcContext);
            }
        }

        private static void AutoLoadTransferEntry(ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext)
        {
            // The destination is parameter 2, so it is popped before the source.
            ElementReference destReference = (ElementReference)eng.PopObject();	//! This should really be a named entry but GVU will not preserve indices so...
            ElementReference sourceReference = (ElementReference)eng.PopObject();
            // Both references are turned into instance references (1, 1) before they are resolved
            // against the context.
            ElementReference sourceContextReference = sourceReference.ToInstanceReference(1, 1);

            ElementReference destContextReference = destReference.ToInstanceReference(1, 1);

            // The source value is read before any form is added, so loading the target form cannot
            // affect what is copied.
            CalculationDataValue retVal = dataResolver.GetDataValue(sourceContextReference, calcContext, CalculationConstraint.UseContextCopyNumbers);

            CalcEngineMediator mediator = dataResolver.Binder.Mediator;

            // Message Activity:  This will be used to determine whether dependencies can be established.
            mediator.InTransferFunction = true;

            // The calling entry is recorded while the flag is set, so that dependency tracking can
            // see it for the duration of the assignment.
            mediator.ActiveTransferEntryReference = calcContext.Reference;

            Entry entry = dataResolver.GetElement<Entry>(destContextReference);
            // A form is added only when the entry cannot be found and its form copy is not loaded
            // yet.
            if ((entry == null) && !dataResolver.Binder.IsFormLoaded(destContextReference.ModuleId, destContextReference.FormId, destContextReference.FormCopy))
            {
                dataResolver.Binder.AddForm(destContextReference.ModuleId, destContextReference.FormId);
            }

            // The entry is looked up again because adding the form can create it. If it is still
            // missing, the call fails.
            entry = dataResolver.GetElement<Entry>(destContextReference);
            if (entry == null) {
                throw new EngineException("Unknown entry reference. Unable to resolve entry {0}.", destContextReference.ToString());
            }
            // The entry is written only when its value differs from the source.
            entry.SetValueIfDifferent(retVal);

            // The transfer flags are cleared before the result is pushed, on the path that
            // completes normally.
            mediator.InTransferFunction = false;
            mediator.ActiveTransferEntryReference = null;
            // The call reports true whether or not a value was actually written.
            eng.PushBool(true);
        }

        private static void NoAutoLoadTransferEntry(ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext)
        {
            ElementReference destReference = (ElementReference)eng.PopObject();  //! This should really be a named entry but GVU will not preserve indices so...
            ElementReference sourceReference = (ElementReference)eng.PopObject();
            ElementReference sourceContextReference = sourceReference.ToInstanceReference(1, 1);

            ElementReference destContextReference = destReference.ToInstanceReference(1, 1);

            CalculationDataValue retVal = dataResolver.GetDataValue(sourceContextReference, calcContext, CalculationConstraint.UseContextCopyNumbers);

            bool canAssign = true;

            CalcEngineMediator mediator = dataResolver.Binder.Mediator;

            // Message Activity:  This will be used to determine whether dependencies can be established.
            mediator.InTransferFunction = true;

            mediator.ActiveTransferEntryReference = calcContext.Reference;

            Entry entry = dataResolver.GetElement<Entry>(destContextReference);
            // When the target form is not loaded, it is created only if there is a non-empty value
            // to copy.
            if ((entry == null) && !dataResolver.Binder.IsFormLoaded(destContextReference.ModuleId, destContextReference.FormId, destContextReference.FormCopy))
            {
                canAssign = ShouldAssignValue(mediator, retVal, destContextReference);
                if (canAssign)
                {
                    dataResolver.Binder.AddForm(destContextReference.ModuleId, destContextReference.FormId);
                }
            }

            // When the target form is absent and the source is empty, nothing is assigned and no
            // form is created, yet true is still returned.
            if (canAssign)
            {
                entry = dataResolver.GetElement<Entry>(destContextReference);
                if (entry == null)
                {
                    throw new EngineException("Unknown entry reference. Unable to resolve entry {0}.", destContextReference.ToString());
                }
                entry.SetValueIfDifferent(retVal);
            }

            mediator.InTransferFunction = false;
            mediator.ActiveTransferEntryReference = null;
            eng.PushBool(true);
        }

        private static bool ShouldAssignValue(CalcEngineMediator mediator, CalculationDataValue sourceValue, ElementReference destinationEntry)
        {
            if (mediator.TransferEntryAutoLoadsForms)
            {
                return true;
            }
            else
            {
                // On this path an empty source value means the form is not added.
                if (sourceValue.IsEmptyValue())
                {
                    return false;
                }
                return true;
            }
        }

        [UelMethodInfo("APPVERSION", 32, UelStackDataTypes.String)]
        public static void AppVersion(ICalculationEngine eng)
        {
            string AppVersion = ApplicationServices.Instance.GetApplicationValue("APPVERSION") as string;
            if (string.IsNullOrEmpty(AppVersion))
            {
                AppVersion = "0.0.0.0";
            }
            string[] VersionParts = AppVersion.Split('.');
            // An absent value, or one with fewer than four parts, falls back to all zeros, which
            // gives "0.00".
            if (VersionParts.Length < 4)
            {
                VersionParts = new string[] { "0", "0", "0", "0" };
            }
            AppVersion = String.Format("{0}.{1}{2}", VersionParts[0], VersionParts[1], VersionParts[2]);
            eng.PushString(AppVersion);
        }
        #endregion
    } // end class CommonRuntimeRoutines
} // end of namespace FenteDor.Forms.Engine.Runtime
