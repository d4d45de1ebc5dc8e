/*
 * Arithmetic, negation and numeric conversion handlers that work on the top of the engine's value
 * stack. Each first peeks at the type of the top item, and for binary operations at the one below
 * it, then pops with the matching typed call and pushes one result, so a binary operation replaces
 * two stack items with one. Int32 operands stay Int32 only when both are Int32; any other pairing
 * is computed and pushed as a double, and Divide always yields a double. Conversions and Negate
 * leave values of unlisted types where they are.
 */
using System;

using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;


namespace FenteDor.Forms.Engine.Runtime
{
    internal static class NumericRuntime
    {
        #region Arithmetic
        public static void Add( ICalculationEngine eng )
        {
            // Get types for current and next items on stack
            TypeCode t1 = eng.PeekDataType( 0 );
            TypeCode t2 = eng.PeekDataType( 1 );

            if ( t1 == t2 )
            {
                // Addition is commutative, so the pop order of the two operands does not matter in
                // this branch.
                if ( t1 == TypeCode.Int32 ) eng.PushInt32( eng.PopInt32() + eng.PopInt32() );
                else eng.PushDouble( eng.PopDouble() + eng.PopDouble() );
            }
            else
            {
                // With mixed types exactly one of the branches below runs. If neither type is
                // Int32 both operands are popped as double.
                double n1 = 0, n2 = 0;

                //if this operand is a integer, it is first....
                if ( t1 == TypeCode.Int32 )
                {
                    // Grab them from the result stack
                    n1 = eng.PopInt32();
                    // With the top item Int32, the item below is of another type and is popped as
                    // a double; e.g. 2 on top of 1.5 gives 3.5.
                    n2 = eng.PopDouble();
                }

                // if the previous operand was the integer.
                if ( t2 == TypeCode.Int32 )
                {
                    // Here the item below is the Int32, so the top item is popped as a double
                    // first, keeping the pops in stack order.
                    n1 = eng.PopDouble();
                    n2 = eng.PopInt32();
                }

                if ( t1 != TypeCode.Int32 && t2 != TypeCode.Int32 )
                {
                    // Reached for two different non-Int32 types, such as Double and Decimal; both
                    // are popped as double.
                    n1 = eng.PopDouble();
                    n2 = eng.PopDouble();
                }

                eng.PushDouble( n1 + n2 ); //double pushed since the values differ
            }
        }

        public static void Subtract( ICalculationEngine eng )
        {
            // Declare vars
            int       iResult;
            int       i1;
            int       i2;
            double    dResult;
            double    d1;
            double    d2;

            // Get types for current and next items on stack
            TypeCode t1 = eng.PeekDataType( 0 );
            TypeCode t2 = eng.PeekDataType( 1 );

            if ( t1 == t2 )
            {
                if ( t1 == TypeCode.Int32 )
                {
                    // i1 is the top item, the right-hand operand, and i2 is the one below it, the
                    // left-hand operand; pushing 10 then 3 gives 10 - 3 = 7.
                    i1 = eng.PopInt32();
                    i2 = eng.PopInt32();
                    iResult = i2 - i1;

                    eng.PushInt32( iResult );
                }
                else
                {
                    d1 = eng.PopDouble();
                    d2 = eng.PopDouble();
                    dResult = d2 - d1;

                    eng.PushDouble( dResult );
                }
            }
            else
            {
                // Check operand types and convert both to Double
                d1 = 0;
                d2 = 0;

                // If first operand is Int32...
                if ( t1 == TypeCode.Int32 )
                {
                    // Grab it from the result stack
                    d1 = eng.PopInt32();

                    // The top Int32 becomes d1, the right-hand operand, and the item below becomes
                    // d2, the left-hand one, matching the same-type branch.
                    d2 = eng.PopDouble();
                }

                // If second operand is Int32
                if ( t2 == TypeCode.Int32 )
                {
                    d1 = eng.PopDouble();

                    d2 = eng.PopInt32();
                }

                if ( t1 != TypeCode.Int32 && t2 != TypeCode.Int32 )
                {
                    d1 = eng.PopDouble();
                    d2 = eng.PopDouble();
                }

                // all conversions finished, do the arithmetic
                dResult = d2 - d1;

                // Pushing 4 (Int32) then 1.5 (Double) gives d1 = 1.5 and d2 = 4, so 2.5 is pushed
                // as a double.
                eng.PushDouble( dResult ); //double pushed since the values differ
            }
        }

        public static void Multiply( ICalculationEngine eng )
        {
            // Get types for current and next items on stack
            TypeCode t1 = eng.PeekDataType( 0 );
            TypeCode t2 = eng.PeekDataType( 1 );

            if ( t1 == t2 )
            {
                if ( t1 == TypeCode.Int32 ) eng.PushInt32( eng.PopInt32() * eng.PopInt32() );
                else eng.PushDouble( eng.PopDouble() * eng.PopDouble() );
            }
            else
            {
                // Mixed operands follow the same pop rules as Add, and both are converted to
                // double before multiplying.
                double n1 = 0, n2 = 0;

                //if this operand is a integer, it is first....
                if ( t1 == TypeCode.Int32 )
                {
                    // Grab them from the result stack
                    n1 = eng.PopInt32();
                    n2 = eng.PopDouble();
                }

                // if the previous operand was the integer.
                if ( t2 == TypeCode.Int32 )
                {
                    n1 = eng.PopDouble();
                    n2 = eng.PopInt32();
                }

                if ( t1 != TypeCode.Int32 && t2 != TypeCode.Int32 )
                {
                    n1 = eng.PopDouble();
                    n2 = eng.PopDouble();
                }

                eng.PushDouble( n1 * n2 ); //double pushed since the values differ
            }
        }

        public static void Divide( ICalculationEngine eng )
        {
            // Get types for current and next items on stack
            TypeCode t1 = eng.PeekDataType( 0 );
            TypeCode t2 = eng.PeekDataType( 1 );

            // Each operand is popped by its own peeked type, as Int32 or otherwise as double, so
            // there is no same-type branch and the quotient is always a double.
            double d1 = 0, d2 = 0;

            if ( t1 == TypeCode.Int32 ) d1 = eng.PopInt32();
            else d1 = eng.PopDouble();

            if ( t2 == TypeCode.Int32 ) d2 = eng.PopInt32();
            else d2 = eng.PopDouble();

            // A zero divisor, which is the top item, yields 0 rather than infinity, NaN or an
            // exception; e.g. pushing 5 then 0 pushes 0.
            if ( d1 == 0 )
            {
                eng.PushDouble( 0 );
                return;
            }

            // d2, the item below, is divided by d1, the top; pushing 7 then 2 gives 3.5 even
            // though both are Int32.
            eng.PushDouble( d2 / d1 );
        }

        public static void Negate( ICalculationEngine eng )
        {
            // Only the top item is examined and replaced, and it keeps its type, so an Int32 stays
            // an Int32.
            TypeCode t = eng.PeekDataType( 0 );

            switch ( t )
            {
                // For a Boolean, negation is logical NOT, so true becomes false.
                case TypeCode.Boolean:
                    bool bValue = eng.PopBool();
                    bValue = ( !bValue );
                    eng.PushBool( bValue );
                    break;

                case TypeCode.Decimal:
                    decimal dcValue = eng.PopDecimal();
                    dcValue *= -1;
                    eng.PushDecimal( dcValue );
                    break;

                case TypeCode.Double:
                    double dValue = eng.PopDouble();
                    dValue *= -1;
                    eng.PushDouble( dValue );
                    break;

                case TypeCode.Int32:
                    int iValue = eng.PopInt32();
                    iValue *= -1;
                    eng.PushInt32( iValue );
                    break;

                // Other types, such as strings, are left on the stack unchanged and no error is
                // raised.
                default:
                    break;
            }

        }
        #endregion

        #region Conversions

        public static void ConvertInt32( ICalculationEngine eng )
        {
            TypeCode t = eng.PeekDataType( 0 );
            int iValue = 0;

            switch ( t )
            {
                case TypeCode.Decimal:
                    decimal dcValue = eng.PopDecimal();
                    iValue = Convert.ToInt32( dcValue );
                    eng.PushInt32( iValue );
                    break;

                case TypeCode.Double:
                    double dValue = eng.PopDouble();
                    // Convert.ToInt32 rounds rather than truncates, to the nearest integer with
                    // ties to even, so 2.5 becomes 2 and 3.5 becomes 4; values outside the Int32
                    // range throw OverflowException.
                    iValue = Convert.ToInt32( dValue );
                    eng.PushInt32( iValue );
                    break;

                case TypeCode.Boolean:
                    bool bValue = eng.PopBool();
                    iValue = bValue ? 1 : 0;
                    eng.PushInt32( iValue );
                    break;

                // An Int32 is already the target type, so it stays on the stack without a pop and
                // push.
                case TypeCode.Int32:
                    //intentionally left trivial
                    break;

                // Types other than Decimal, Double, Boolean and Int32 are left on the stack
                // untouched.
                default:
                    break;
            }
        }

        public static void ConvertDouble( ICalculationEngine eng )
        {
            TypeCode t = eng.PeekDataType( 0 );
            double   dValue = 0;
            int      iValue = 0;

            switch ( t )
            {
                case TypeCode.Decimal:
                    decimal dcValue = eng.PopDecimal();
                    dValue = Convert.ToDouble( dcValue );
                    eng.PushDouble( dValue );
                    break;

                case TypeCode.Int32:
                    iValue = eng.PopInt32();
                    // Every Int32 converts to a double exactly, e.g. 7 becomes 7.0.
                    eng.PushDouble( iValue );
                    break;

                case TypeCode.Boolean:
                    bool bValue = eng.PopBool();
                    dValue = bValue ? 1 : 0;
                    eng.PushDouble( dValue );

                    break;

                case TypeCode.Double:
                    //intentially left trivial

                    break;

                default:
                    break;
            }
        }

        public static void ConvertDecimal( ICalculationEngine eng )
        {
            TypeCode t = eng.PeekDataType( 0 );
            decimal  dcValue = 0.0M;
            double   dValue = 0;
            int      iValue = 0;

            switch ( t )
            {
                case TypeCode.Double:
                    dValue = eng.PopDouble();
                    // Convert.ToDecimal throws OverflowException for NaN, infinities or doubles
                    // beyond the decimal range, and by then the double has already been popped.
                    dcValue = Convert.ToDecimal( dValue );
                    eng.PushDecimal( dcValue );
                    break;

                case TypeCode.Int32:
                    iValue = eng.PopInt32();
                    dcValue = iValue;
                    eng.PushDecimal( dcValue );
                    break;

                case TypeCode.Boolean:
                    bool bValue = eng.PopBool();
                    dcValue = bValue ? 1.0M : 0.0M;
                    eng.PushDecimal( dcValue );
                    break;

                case TypeCode.Decimal:
                    //intentionally left trivial
                    break;

                default:
                    break;
            }
        }
        #endregion
    }
}
