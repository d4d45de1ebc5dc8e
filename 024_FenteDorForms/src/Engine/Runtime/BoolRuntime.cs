/*
 * Implements the comparison and logical opcodes of a stack-based calculation engine. Each public
 * method pops its operands from the engine's result stack and pushes back a single boolean. The
 * first value popped, which is the top of the stack, is the right-hand operand, and the one
 * beneath it is the left-hand operand. Comparisons of equal types use that type's own operator.
 * Mixed numeric types are compared as doubles through a shared helper, and any other type mix
 * gives a fixed result. The logical opcodes accept only booleans and throw otherwise.
 */
using System;
using System.Globalization;

namespace FenteDor.Forms.Engine.Runtime
{
    /// <summary>
    /// Holds no state, so every opcode depends only on the operands it pops from the engine passed
    /// in.
    /// </summary>
    internal static class BoolRuntime
    {
        /// <summary>
        /// Used only when the two operands have different types. When both are Int32, Double or
        /// Decimal, it rewrites both as Double and returns true. Otherwise it returns false before
        /// changing anything, so the caller can fall back to a fixed result. For example, Int32 5
        /// against Double 5.0 becomes 5.0 and 5.0.
        /// </summary>
        private static bool ConvertToCompatibleTypes(
            ref CalculationDataValue dataValue1,
            ref CalculationDataValue dataValue2)
        {
            var value1 = 0.0;
            var value2 = 0.0;

            // Both switches must pass before either operand is modified, so a false result leaves
            // the two values as they were popped.
            switch (dataValue1.ValueType)
            {
                case System.TypeCode.Int32:
                case System.TypeCode.Double:
                case System.TypeCode.Decimal:
                    value1 = dataValue1.ToDouble();
                    break;
                default:
                    return false;
            }

            switch (dataValue2.ValueType)
            {
                case System.TypeCode.Int32:
                case System.TypeCode.Double:
                case System.TypeCode.Decimal:
                    value2 = dataValue2.ToDouble();
                    break;
                default:
                    return false;
            }

            // Only DoubleValue is set here, so callers must read DoubleValue after a true result
            // and not the original typed field.
            dataValue1.ValueType = System.TypeCode.Double;
            dataValue1.DoubleValue = value1;

            dataValue2.ValueType = System.TypeCode.Double;
            dataValue2.DoubleValue = value2;

            return true;
        }

        /// <summary>
        /// Pops two values and pushes one, which shrinks the stack by one. Matching types compare
        /// by their own type. Mixed numeric types compare as doubles. Any other mix pushes false.
        /// </summary>
        public static void Equal(ICalculationEngine eng)
        {
            CalculationDataValue dataValue1 = eng.PopValue();
            CalculationDataValue dataValue2 = eng.PopValue();

            // Each case below reads only the field that matches ValueType, which is why the type
            // check comes first.
            if (dataValue1.ValueType == dataValue2.ValueType)
            {
                switch (dataValue1.ValueType)
                {
                    // Two booleans are equal when both are true or both are false.
                    case System.TypeCode.Boolean:
                        eng.PushBool(dataValue1.BoolValue == dataValue2.BoolValue);
                        break;
                    case System.TypeCode.DateTime:
                        // DateTime equality compares ticks only, so two values with the same ticks
                        // but a different Kind are equal.
                        eng.PushBool(dataValue1.DateTimeValue == dataValue2.DateTimeValue);
                        break;
                    case System.TypeCode.Decimal:
                        // Decimal equality ignores scale, so 1.0m and 1.00m are equal.
                        eng.PushBool(dataValue1.DecimalValue == dataValue2.DecimalValue);
                        break;
                    case System.TypeCode.Double:
                        // A NaN operand makes this false, even when both operands are NaN.
                        eng.PushBool(dataValue1.DoubleValue == dataValue2.DoubleValue);
                        break;
                    case System.TypeCode.Int32:
                        eng.PushBool(dataValue1.IntegerValue == dataValue2.IntegerValue);
                        break;
                    // Ordinal comparison matches UTF-16 code units exactly, so "a" and "A" are not
                    // equal, whatever the culture.
                    case System.TypeCode.String:
                        eng.PushBool(
                            string.CompareOrdinal(
                                dataValue1.StringValue, dataValue2.StringValue) == 0);
                        break;
                    // Types with no case here, such as Object or Empty, never compare equal, even
                    // to themselves.
                    default:
                        eng.PushBool(false);
                        break;
                }
            }
            else if (ConvertToCompatibleTypes(ref dataValue1, ref dataValue2))
            {
                // Reached for mixed numeric pairs, for example Int32 2 against Decimal 2.0m, which
                // pushes true.
                eng.PushBool(dataValue1.DoubleValue == dataValue2.DoubleValue);
            }
            else
            {
                // Mixed types that are not both numeric, such as a string and a number, are never
                // equal.
                eng.PushBool(false);
            }
        }

        /// <summary>
        /// Follows the same dispatch as Equal with each result inverted, except where both sides
        /// share a type that has no case. That pair pushes false rather than true.
        /// </summary>
        public static void NotEqual(ICalculationEngine eng)
        {
            CalculationDataValue dataValue1 = eng.PopValue();
            CalculationDataValue dataValue2 = eng.PopValue();

            if (dataValue1.ValueType == dataValue2.ValueType)
            {
                switch (dataValue1.ValueType)
                {
                    case System.TypeCode.Boolean:
                        // Pushes true when exactly one of the two booleans is true.
                        eng.PushBool(!(dataValue1.BoolValue == dataValue2.BoolValue));
                        break;
                    case System.TypeCode.DateTime:
                        eng.PushBool(dataValue1.DateTimeValue != dataValue2.DateTimeValue);
                        break;
                    case System.TypeCode.Decimal:
                        eng.PushBool(dataValue1.DecimalValue != dataValue2.DecimalValue);
                        break;
                    case System.TypeCode.Double:
                        // Written as a negated equality, so a NaN operand pushes true.
                        eng.PushBool(!(dataValue1.DoubleValue == dataValue2.DoubleValue));
                        break;
                    case System.TypeCode.Int32:
                        eng.PushBool(!(dataValue1.IntegerValue == dataValue2.IntegerValue));
                        break;
                    case System.TypeCode.String:
                        eng.PushBool(
                            !(string.CompareOrdinal(
                                dataValue1.StringValue,
                                dataValue2.StringValue) == 0));
                        break;
                    default:
                        // Same-typed operands with no case here push false, the same value Equal
                        // pushes for them.
                        eng.PushBool(false);
                        break;
                }
            }
            else if (ConvertToCompatibleTypes(ref dataValue1, ref dataValue2))
            {
                // Mixed numeric pairs compare as doubles, so Int32 3 against Double 3.0 pushes
                // false.
                eng.PushBool(!(dataValue1.DoubleValue == dataValue2.DoubleValue));
            }
            else
            {
                // Mixed non-numeric types always count as not equal.
                eng.PushBool(true);
            }
        }

        /// <summary>
        /// The left operand is dataValue2, the one pushed earlier. If 3 is pushed and then 5,
        /// dataValue1 is 5 and dataValue2 is 3, so the opcode pushes 3 &lt; 5, which is true.
        /// </summary>
        public static void Less(ICalculationEngine eng)
        {
            CalculationDataValue dataValue1 = eng.PopValue();
            CalculationDataValue dataValue2 = eng.PopValue();

            if (dataValue1.ValueType == dataValue2.ValueType)
            {
                switch (dataValue1.ValueType)
                {
                    // Booleans are ordered by Convert.ToByte, with false as 0 and true as 1, so
                    // false is less than true. A left false against a right true pushes true.
                    case System.TypeCode.Boolean:
                        eng.PushBool(
                            Convert.ToByte(
                                dataValue2.BoolValue,
                                CultureInfo.InvariantCulture) <
                            Convert.ToByte(
                                dataValue1.BoolValue,
                                CultureInfo.InvariantCulture));
                        break;
                    case System.TypeCode.DateTime:
                        // DateTime ordering compares ticks and ignores Kind.
                        eng.PushBool(dataValue2.DateTimeValue < dataValue1.DateTimeValue);
                        break;
                    case System.TypeCode.Decimal:
                        eng.PushBool(dataValue2.DecimalValue < dataValue1.DecimalValue);
                        break;
                    case System.TypeCode.Double:
                        eng.PushBool(dataValue2.DoubleValue < dataValue1.DoubleValue);
                        break;
                    case System.TypeCode.Int32:
                        eng.PushBool(dataValue2.IntegerValue < dataValue1.IntegerValue);
                        break;
                    // Ordinal ordering compares code units, so "B" sorts before "a" because 66 is
                    // less than 97.
                    case System.TypeCode.String:
                        eng.PushBool(
                            string.CompareOrdinal(
                                dataValue2.StringValue,
                                dataValue1.StringValue) < 0);
                        break;
                    default:
                        eng.PushBool(false);
                        break;
                }
            }
            else if (ConvertToCompatibleTypes(ref dataValue1, ref dataValue2))
            {
                // After the helper succeeds, both operands hold doubles, so Int32 2 against Double
                // 2.5 pushes 2.0 < 2.5, which is true.
                eng.PushBool(dataValue2.DoubleValue < dataValue1.DoubleValue);
            }
            else
            {
                eng.PushBool(false);
            }
        }

        /// <summary>
        /// Uses the same operand order as Less, with dataValue2 on the left. If 5 is pushed and
        /// then 3, the opcode pushes 5 &gt; 3, which is true.
        /// </summary>
        public static void Greater(ICalculationEngine eng)
        {
            CalculationDataValue dataValue1 = eng.PopValue();
            CalculationDataValue dataValue2 = eng.PopValue();

            if (dataValue1.ValueType == dataValue2.ValueType)
            {
                switch (dataValue1.ValueType)
                {
                    // Booleans are ordered by their byte value, with false as 0 and true as 1, so
                    // only a left true against a right false pushes true.
                    case System.TypeCode.Boolean:
                        eng.PushBool(
                            Convert.ToByte(
                                dataValue2.BoolValue,
                                CultureInfo.InvariantCulture) >
                            Convert.ToByte(
                                dataValue1.BoolValue,
                                CultureInfo.InvariantCulture));
                        break;
                    case System.TypeCode.DateTime:
                        eng.PushBool(dataValue2.DateTimeValue > dataValue1.DateTimeValue);
                        break;
                    case System.TypeCode.Decimal:
                        eng.PushBool(dataValue2.DecimalValue > dataValue1.DecimalValue);
                        break;
                    case System.TypeCode.Double:
                        eng.PushBool(dataValue2.DoubleValue > dataValue1.DoubleValue);
                        break;
                    case System.TypeCode.Int32:
                        eng.PushBool(dataValue2.IntegerValue > dataValue1.IntegerValue);
                        break;
                    case System.TypeCode.String:
                        eng.PushBool(
                            string.CompareOrdinal(
                                dataValue2.StringValue,
                                dataValue1.StringValue) > 0);
                        break;
                    default:
                        // Unhandled same-typed operands, and mixed non-numeric operands below,
                        // push false rather than throwing.
                        eng.PushBool(false);
                        break;
                }
            }
            else if (ConvertToCompatibleTypes(ref dataValue1, ref dataValue2))
            {
                // A NaN on either side makes every ordering comparison false.
                eng.PushBool(dataValue2.DoubleValue > dataValue1.DoubleValue);
            }
            else
            {
                eng.PushBool(false);
            }
        }

        /// <summary>
        /// Operands as in Less. Pushing 4 and then 4 gives true, and mixed numeric types such as
        /// Int32 4 against Decimal 4.0m are compared as doubles.
        /// </summary>
        public static void LessEqual(ICalculationEngine eng)
        {
            CalculationDataValue dataValue1 = eng.PopValue();
            CalculationDataValue dataValue2 = eng.PopValue();

            if (dataValue1.ValueType == dataValue2.ValueType)
            {
                switch (dataValue1.ValueType)
                {
                    // False is at most anything, so this is false only for a left true against a
                    // right false.
                    case System.TypeCode.Boolean:
                        eng.PushBool(
                            Convert.ToByte(
                                dataValue2.BoolValue,
                                CultureInfo.InvariantCulture) <=
                            Convert.ToByte(
                                dataValue1.BoolValue,
                                CultureInfo.InvariantCulture));
                        break;
                    case System.TypeCode.DateTime:
                        eng.PushBool(dataValue2.DateTimeValue <= dataValue1.DateTimeValue);
                        break;
                    case System.TypeCode.Decimal:
                        eng.PushBool(dataValue2.DecimalValue <= dataValue1.DecimalValue);
                        break;
                    case System.TypeCode.Double:
                        eng.PushBool(dataValue2.DoubleValue <= dataValue1.DoubleValue);
                        break;
                    case System.TypeCode.Int32:
                        eng.PushBool(dataValue2.IntegerValue <= dataValue1.IntegerValue);
                        break;
                    // An ordinal comparison result of zero or less covers both identical strings
                    // and a left string that sorts first.
                    case System.TypeCode.String:
                        eng.PushBool(
                            string.CompareOrdinal(
                                dataValue2.StringValue,
                                dataValue1.StringValue) <= 0);
                        break;
                    default:
                        eng.PushBool(false);
                        break;
                }
            }
            else if (ConvertToCompatibleTypes(ref dataValue1, ref dataValue2))
            {
                // Mixed numeric operands compare as doubles, so Decimal 1.5m against Int32 2
                // pushes true.
                eng.PushBool(dataValue2.DoubleValue <= dataValue1.DoubleValue);
            }
            else
            {
                eng.PushBool(false);
            }
        }

        /// <summary>
        /// Operands as in Less, with the earlier-pushed value on the left of &gt;=.
        /// </summary>
        public static void GreaterEqual(ICalculationEngine eng)
        {
            CalculationDataValue dataValue1 = eng.PopValue();
            CalculationDataValue dataValue2 = eng.PopValue();

            if (dataValue1.ValueType == dataValue2.ValueType)
            {
                switch (dataValue1.ValueType)
                {
                    case System.TypeCode.Boolean:
                        eng.PushBool(
                            Convert.ToByte(
                                dataValue2.BoolValue,
                                CultureInfo.InvariantCulture) >=
                            Convert.ToByte(
                                dataValue1.BoolValue,
                                CultureInfo.InvariantCulture));
                        break;
                    case System.TypeCode.DateTime:
                        eng.PushBool(dataValue2.DateTimeValue >= dataValue1.DateTimeValue);
                        break;
                    case System.TypeCode.Decimal:
                        eng.PushBool(dataValue2.DecimalValue >= dataValue1.DecimalValue);
                        break;
                    case System.TypeCode.Double:
                        eng.PushBool(dataValue2.DoubleValue >= dataValue1.DoubleValue);
                        break;
                    case System.TypeCode.Int32:
                        eng.PushBool(dataValue2.IntegerValue >= dataValue1.IntegerValue);
                        break;
                    case System.TypeCode.String:
                        eng.PushBool(
                            string.CompareOrdinal(
                                dataValue2.StringValue,
                                dataValue1.StringValue) >= 0);
                        break;
                    default:
                        eng.PushBool(false);
                        break;
                }
            }
            else if (ConvertToCompatibleTypes(ref dataValue1, ref dataValue2))
            {
                // As with the other orderings, NaN gives false, so a NaN compared with itself
                // through this branch is not greater or equal.
                eng.PushBool(dataValue2.DoubleValue >= dataValue1.DoubleValue);
            }
            else
            {
                eng.PushBool(false);
            }
        }

        /// <summary>
        /// Pops one value and pushes one, so the stack depth is unchanged on success.
        /// </summary>
        public static void Not(ICalculationEngine eng)
        {
            CalculationDataValue dataValue = eng.PopValue();

            // The operand has already been popped when this throws, so the stack is one item
            // shorter after the failure.
            if (dataValue.ValueType != System.TypeCode.Boolean)
            {
                throw new SystemException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Not Opcode:  Top item on Result Stack is not boolean.  Actual: [{0}]",
                        dataValue.ValueType));
            }

            eng.PushBool(!dataValue.BoolValue);
        }

        /// <summary>
        /// Both operands are popped before the type check, so both are consumed even when the check
        /// throws.
        /// </summary>
        public static void And(ICalculationEngine eng)
        {
            CalculationDataValue dataValue1 = eng.PopValue();
            CalculationDataValue dataValue2 = eng.PopValue();

            // Either operand that is not a boolean fails the opcode. Numbers are never treated as
            // truthy values here.
            if (dataValue1.ValueType != System.TypeCode.Boolean ||
                 dataValue2.ValueType != System.TypeCode.Boolean)
            {
                throw new EngineException(
                    "And Opcode:  Top two items on Result Stack are not boolean.  Actual: [{0}][{1}]",
                    dataValue1.ValueType,
                    dataValue2.ValueType);
            }

            // Both values are already on hand, so the non-short-circuit & gives the same result as
            // &&.
            eng.PushBool(dataValue1.BoolValue & dataValue2.BoolValue);
        }

        /// <summary>
        /// Pops two booleans and pushes their logical or, with the same checks and the same
        /// consumption of operands as And.
        /// </summary>
        public static void Or(ICalculationEngine eng)
        {
            CalculationDataValue dataValue1 = eng.PopValue();
            CalculationDataValue dataValue2 = eng.PopValue();

            if (dataValue1.ValueType != System.TypeCode.Boolean ||
                 dataValue2.ValueType != System.TypeCode.Boolean)
            {
                throw new EngineException(
                    "Or Opcode:  Top two items on Result Stack are not boolean.  Actual: [{0}][{1}]",
                    dataValue1.ValueType,
                    dataValue2.ValueType);
            }

            // Pushes false only when both popped booleans are false.
            eng.PushBool(dataValue1.BoolValue | dataValue2.BoolValue);
        }
    }
}
