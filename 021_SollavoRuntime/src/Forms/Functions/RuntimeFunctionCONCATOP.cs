/*
 * Joins two values as text for the built-in CONCATOP operator. Call converts each argument to a
 * string through the context, and Implementation appends the right string to the left. A wrong
 * count or a failed conversion both raise the shared DiagnosticMode flag, which turns the result
 * into the invalid-value error.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.BuiltIn;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata((int)BuiltInFunctionEnum.CONCATOP)]
    public class RuntimeFunctionConcatop<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            var DiagnosticMode = false;
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function ConcatOp");
                DiagnosticMode = true;
            }
            // A wrong count does not return at once: the arguments that exist are still converted.
            // With 1 argument argRight stays null, and with 3 the third is ignored, yet the flag
            // already forces the error.
            var argLeft = numberOfArguments > 0 ? context.ResolveAndConvertToString(arguments[0], ref DiagnosticMode) : null;
            var argRight = numberOfArguments > 1 ? context.ResolveAndConvertToString(arguments[1], ref DiagnosticMode) : null;
            if (DiagnosticMode)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            var CalculatedResult = Implementation(argLeft, argRight);
            return context.CreateValue(CalculatedResult);
        }

        public string Implementation
            (string argLeft,
             string argRight)
        {
            // For example, "ab" + "cd" gives "abcd"; C# treats a null operand as an empty string.
            return argLeft + argRight;
        }
    }
}
