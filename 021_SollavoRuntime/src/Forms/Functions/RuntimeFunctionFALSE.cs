/*
 * Yields the constant false for the built-in FALSE function. Call accepts no arguments and returns
 * the invalid-value error when any are given. Otherwise it takes the boolean from Implementation
 * and wraps it as a runtime value through the context.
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
    [FunctionMetadata((int)BuiltInFunctionEnum.FALSE)]
    public class RuntimeFunctionFalse<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call
            (IRuntimeFunctionContext<TValue> context,
             int numberOfArguments,
             IList<TValue> arguments)
        {
            var DiagnosticMode = false;
            // Even a single argument counts as wrong here, and it is logged before the error value
            // is returned.
            if (numberOfArguments != 0)
            {
                context.LogError("wrong number of arguments to function FALSE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            bool CalculatedResult = Implementation(context, ref DiagnosticMode);
            if (DiagnosticMode)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return context.CreateValue(CalculatedResult);
        }

        public bool Implementation
            (IRuntimeFunctionContext<TValue> context,
             ref bool gotError)
        {
            // default(bool) is false, so every valid call yields false whatever the context holds.
            return default(bool);
        }
    }
}
