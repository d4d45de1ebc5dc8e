/*
 * Compares two numbers for the built-in GreaterThanOrEqual operator. Call converts both arguments
 * to double through the context, and Implementation returns whether the left is at least the
 * right. A wrong count or a failed conversion sets the shared DiagnosticMode flag, and the result
 * then becomes the invalid-value error.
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
    [FunctionMetadata((int)BuiltInFunctionEnum.GreaterThanOrEqual)]
    public class RuntimeFunctionGreaterthanorequal<TValue> : IRuntimeFunction<TValue>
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
                context.LogError("wrong number of arguments to function GreaterThanOrEqual");
                DiagnosticMode = true;
            }
            // Conversion still runs for whatever arguments exist after a count error, so
            // conversion problems can also be reported. The 0.0 default for a missing side is
            // never used.
            var argLeft = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref DiagnosticMode) : default(double);
            var argRight = numberOfArguments > 1 ? context.ResolveAndConvertToDouble(arguments[1], ref DiagnosticMode) : default(double);
            if (DiagnosticMode)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            var CalculatedResult = Implementation(argLeft, argRight);
            return context.CreateValue(CalculatedResult);
        }

        public bool Implementation
            (double argLeft,
             double argRight)
        {
            // 2 >= 2 gives true and 1 >= 2 gives false. A NaN on either side gives false, so this
            // is not simply the opposite of a less-than test.
            return argLeft >= argRight;
        }
    }
}
