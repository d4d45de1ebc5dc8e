/*
 * Instruction handlers for the calculation engine. Each one reads its inline operands from the
 * running Calculation and then works the engine's value stack. Jump handlers move the
 * Calculation's position, and literal handlers decode an operand and push it. Call handlers
 * resolve a routine index to a built-in routine, or to a resolved Function that manages its own
 * arguments on the stack.
 */
using System;
using System.Text;

using FenteDor.Forms.Core;
using FenteDor.Forms.Core.Code;

namespace FenteDor.Forms.Engine.Runtime
{
    internal static class InstructionRuntime
    {
        #region Flow
        public static void Jump( ref Calculation calc )
        {
            // This jump is unconditional: the 32-bit operand is the target passed to JumpTo.
            int instanceIndex = calc.NextOperandInt32();
            calc.JumpTo(instanceIndex);
        }

        public static void JumpTrue( ref Calculation calc, ICalculationEngine eng )
        {
            // The target operand is read before the condition is popped, so both the operand and
            // the bool are taken on every execution, whether or not the jump happens.
            int instanceIndex = calc.NextOperandInt32();
            if ( eng.PopBool() ) calc.JumpTo( instanceIndex );
        }

        public static void JumpFalse( ref Calculation calc, ICalculationEngine eng )
        {
            int instanceIndex = calc.NextOperandInt32();
            if ( ! eng.PopBool() ) calc.JumpTo( instanceIndex );
        }
        #endregion

        #region Literals
        public static void LiteralDataRef8( ref Calculation calc, ICalculationEngine eng )
        {
            ElementReference result = ElementReference.Parse( calc.GetBytes() );
            eng.PushObject( result );
        }

        public static void LiteralDataRef16( ref Calculation calc, ICalculationEngine eng )
        {
            // A 16-bit length prefix tells how many following bytes hold the serialized reference,
            // e.g. a length of 12 hands the next 12 bytes to ElementReference.Parse.
            int length = calc.NextOperandInt16();
            ElementReference result = ElementReference.Parse( calc.GetBytes( length ) );
            eng.PushObject( result );
        }

        public static void LiteralExpression( ref Calculation calc, ICalculationEngine eng )
        {
            // The nested bytecode, sized by a 32-bit length prefix, is wrapped in a new
            // Calculation and pushed as an object without being run.
            int length = calc.NextOperandInt32();
            byte[] bytecode = calc.GetBytes( length );
            eng.PushObject( new Calculation( bytecode ) );
        }

        public static void LiteralInt32( ref Calculation calc, ICalculationEngine eng )
        {
            int value = calc.NextOperandInt32();
            eng.PushInt32( value );
        }

        public static void LiteralDouble( ref Calculation calc, ICalculationEngine eng )
        {
            double value = calc.NextOperandDouble();
            eng.PushDouble( value );
        }

        public static void LiteralBool( ref Calculation calc, ICalculationEngine eng )
        {
            bool value = calc.NextOperandBool();
            eng.PushBool( value );
        }

        public static void LiteralString( ref Calculation calc, ICalculationEngine eng )
        {
            string value = calc.NextOperandString();
            eng.PushString( value );
        }

        public static void LiteralDecimal( ref Calculation calc, ICalculationEngine eng )
        {
            decimal value = calc.NextOperandDecimal();
            eng.PushDecimal( value );
        }

        public static void LiteralDateTime( ref Calculation calc, ICalculationEngine eng )
        {
            DateTime value = calc.NextOperandDateTime();
            eng.PushDateTime( value );
        }
        #endregion

        #region Calls
        public static void CallRuntime( Calculation calc, ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext )
        {
            int routineIndex = calc.NextOperandInt32();

            // No lookup happens here; the index is handed unchanged to CommonRuntimeRoutines
            // together with the engine and data context.
            CommonRuntimeRoutines.ResolveRunTimeCall( routineIndex, eng, dataResolver, calcContext );
        }

        public static void Call( Calculation calc, ICalculationEngine eng, DataResolver dataResolver, CalculationContext calcContext, IFunctionResolver functionResolver )
        {
            int routineIndex = calc.NextOperandInt32();

            // The four bytes of the index, from BitConverter in the machine's byte order, form the
            // key the function resolver looks up.
            byte[] ri = BitConverter.GetBytes( routineIndex );
            Function function = functionResolver.GetFunction( ri );

            // Before we can execute the function, we need to resolve it. Since it is dynamic, it
            // may result in failed resolution with which we need to handle the error.
            if (function == null)
            {
                // The failure message is filled with the first two values that
                // TelrolixConvert.KeyToInt16Array yields for the same index.
                short[] fullyResolvedKey = TelrolixConvert.KeyToInt16Array(routineIndex);
                throw new EngineException( Properties.Resources.EngineFunctionResolutionFailed, fullyResolvedKey[0], fullyResolvedKey[1] );
            }

            // Execute the function. Functions are responsible for pushing their return values and
            // popping off their arguments.
            function.Call( eng, dataResolver, calcContext );
        }
        #endregion
    }
}
