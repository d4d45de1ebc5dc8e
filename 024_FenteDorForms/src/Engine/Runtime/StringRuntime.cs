/*
 * Pops two strings and pushes the lower one followed by the top one, so pushing "a" then "b"
 * yields "ab".
 */
using System;
using System.Collections.Generic;
using System.Text;
using FenteDor.Forms.Core.Code;

namespace FenteDor.Forms.Engine.Runtime
{
    internal static class StringRuntime
    {
        #region StringConcat

        public static void StringConcat( ICalculationEngine eng )
        {
            CalculationDataValue s1 = eng.PopValue();
            CalculationDataValue s2 = eng.PopValue();

            // Both values are already popped when this check fails, so the error leaves the stack
            // two items shorter.
            if ( ( s1.ValueType != TypeCode.String ) || ( s2.ValueType != TypeCode.String ) )
            {
                throw new ArgumentException( "StringConcat Opcode:  Top two items on the Result Stack are not string." );
            }

            StringBuilder result = new StringBuilder( s2.StringValue );
            result.Append( s1.StringValue );

            eng.PushString( result.ToString() );
        }

        #endregion
    }
}
